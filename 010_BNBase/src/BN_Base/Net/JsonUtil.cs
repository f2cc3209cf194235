/*
 * Thin wrappers over Json.NET's JsonConvert with its default settings: obj2Str serializes any
 * object to JSON text, and str2Obj<T> parses that text back into T.
 */
using Newtonsoft.Json;

namespace BN_Base.Net
{
    /// <summary>
    /// Json 转换
    /// </summary>
    public static class JsonUtil
    {
        public static string obj2Str(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T str2Obj<T>(string str)
        {
            return JsonConvert.DeserializeObject<T>(str);
        }
    }
}
