/*
 * Flattens an XML push message into a dictionary that maps each leaf element's name to its text,
 * then reads single values from that dictionary.
 */
using System.Collections.Generic;
using System.Xml;

namespace FoodCtrl.Utils
{
    /// <summary>
    /// 推送消息 (XML) 的读取: 各元素名 => 其文字
    /// </summary>
    public class MqttXmlDocumentHelper
    {
        private readonly XmlDocument document;

        public MqttXmlDocumentHelper(XmlDocument document)
        {
            this.document = document;
        }

        public Dictionary<string, object> GetEventDictionary()
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            // GetElementsByTagName("*") walks every element in document order, so the first leaf
            // of a repeated name is kept; e.g. with two <id> leaves, the first one's text is
            // stored.
            foreach (XmlElement element in this.document.GetElementsByTagName("*"))
            {
                //只取不含子元素的元素, 同名取第一个
                if (element.SelectSingleNode("*") == null && !dic.ContainsKey(element.Name))
                {
                    dic[element.Name] = element.InnerText;
                }
            }
            return dic;
        }

        public string GetElementInnerText(string name, Dictionary<string, object> eventDictionary)
        {
            // Names that are absent, and values that are not strings, give null.
            return eventDictionary.TryGetValue(name, out object value) ? value as string : null;
        }
    }
}
