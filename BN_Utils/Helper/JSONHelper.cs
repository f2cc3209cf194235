using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace BN_Utils.Helper
{
    /// <summary>
    /// 对象与 JSON 文本 (界面对象与命令不写出)
    /// </summary>
    public class JSONHelper
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            ContractResolver = new DataOnlyResolver(),
            Error = (sender, e) => e.ErrorContext.Handled = true
        };

        public string DataContractJsonSerializerHelper(object obj, bool indented = false)
        {
            return JsonConvert.SerializeObject(obj, indented ? Formatting.Indented : Formatting.None, Settings);
        }

        public object DataContractJsonDeSerializerHelper(string json, Type type)
        {
            return string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject(json, type, Settings);
        }

        private class DataOnlyResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                Type type = property.PropertyType;
                if (typeof(DependencyObject).IsAssignableFrom(type) || typeof(ICommand).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type))
                {
                    property.Ignored = true;
                }
                else if (type == typeof(object))
                {
                    property.ShouldSerialize = o => !(property.ValueProvider.GetValue(o) is DependencyObject);
                }
                return property;
            }
        }
    }
}
