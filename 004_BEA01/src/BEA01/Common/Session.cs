/*
 * Shares values between checkout windows through one static, lock-guarded dictionary that lives
 * for the whole process.
 */
using System.Collections.Generic;

namespace BEA01.Common
{
    /// <summary>
    /// 本次结账中各窗口之间交接的值
    /// </summary>
    public static class Session
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static T Get<T>(string key)
        {
            lock (values)
            {
                object value;
                // A missing key or a value of another type gives default(T): a stored int read as
                // string gives null, and read as int gives the int.
                return values.TryGetValue(key, out value) && value is T ? (T)value : default(T);
            }
        }

        public static void Set(string key, object value)
        {
            lock (values)
            {
                // Setting an existing key replaces its value. Storing null makes later reads give
                // default(T).
                values[key] = value;
            }
        }
    }
}
