using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace BNManagerProject
{
    /// <summary>
    /// 读门店的 XML 设置文件
    /// </summary>
    public static class Xml_Util
    {
        /// <summary>
        /// 节点 (路径 "A/B", 自根下) 的属性值; 没有文件, 节点或属性时为 null
        /// </summary>
        public static string GetItemValue(string file, string path, string attribute)
        {
            return File.Exists(file) ? GetItemValue(XDocument.Load(file).Root, path, attribute) : null;
        }

        /// <summary>
        /// 节点 root 下路径 "A/B" 的第一个节点的属性值; 没有节点或属性时为 null
        /// </summary>
        public static string GetItemValue(XElement root, string path, string attribute)
        {
            return GetItems(root, path).FirstOrDefault()?.Attribute(attribute)?.Value;
        }

        /// <summary>
        /// 节点 root 下路径 "A/B" 的全部节点
        /// </summary>
        public static IEnumerable<XElement> GetItems(XElement root, string path)
        {
            IEnumerable<XElement> items = new[] { root };
            foreach (string name in path.Split('/'))
                items = items.Elements(name);
            return items.ToList();
        }
    }
}
