/*
 * Reads appSettings values and wraps Json.NET for plain serialization; both return neutral values
 * for absent input.
 */
using System.Configuration;
using Newtonsoft.Json;

namespace BEA01.Common
{
    /// <summary>
    /// 程序设定 (App.config appSettings): 如 book_start_poscode 收银机号, book_start_shopcode 门店号
    /// </summary>
    public static class ConfigParam
    {
        public static string GetValue(string key)
        {
            // A key missing from appSettings yields empty text, never null.
            return ConfigurationManager.AppSettings[key] ?? string.Empty;
        }
    }

    /// <summary>
    /// JSON 文本与对象
    /// </summary>
    public static class JSONHelper
    {
        public static string SerializeObject(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T DeserializeObject<T>(string json)
        {
            // Null or empty JSON gives default(T), for example null for reference types and 0 for
            // int, without calling Json.NET.
            return string.IsNullOrEmpty(json) ? default(T) : JsonConvert.DeserializeObject<T>(json);
        }
    }
}
