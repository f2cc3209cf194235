using System;

namespace DRAROTRA.Utils
{
    /// <summary>
    /// 时间、数字转换
    /// </summary>
    public static class FuncUtils
    {
        /// <summary>
        /// 毫秒时间戳 => "yyyy-MM-dd HH:mm:ss"
        /// </summary>
        public static string GetDateTimeByLong(string milliseconds)
        {
            return new DateTime(1970, 1, 1).AddMilliseconds(milliseconds.ToLong()).ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 文字 => long（不是数字时为 0）
        /// </summary>
        public static long ToLong(this string text)
        {
            long.TryParse(text, out long value);
            return value;
        }
    }
}
