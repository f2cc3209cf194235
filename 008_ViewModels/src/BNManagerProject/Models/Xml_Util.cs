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
            return GetItems(file, path).FirstOrDefault()?.Attribute(attribute)?.Value;
        }

        /// <summary>
        /// 路径 "A/B" (自根下) 的全部节点
        /// </summary>
        public static IEnumerable<XElement> GetItems(string file, string path)
        {
            if (!File.Exists(file))
                return Enumerable.Empty<XElement>();
            IEnumerable<XElement> items = new[] { XDocument.Load(file).Root };
            foreach (string name in path.Split('/'))
                items = items.Elements(name);
            return items.ToList();
        }
    }
}
