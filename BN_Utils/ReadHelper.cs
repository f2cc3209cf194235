using System;

namespace BN_Utils
{
    /// <summary>
    /// 键盘式读卡器: 读到的内容交给回调
    /// </summary>
    public static class ReadHelper
    {
        public static void ReadCallback(string text, Action<string> callback)
        {
            callback(text ?? string.Empty);
        }
    }

    /// <summary>
    /// 条件
    /// </summary>
    public static class IIFHelper
    {
        /// <summary>
        /// value 是否满足 predicate
        /// </summary>
        public static bool RC<T>(string value, Func<string, bool> predicate)
        {
            return predicate(value);
        }
    }

    /// <summary>
    /// 转换
    /// </summary>
    public static class ConvertToHelper
    {
        public static int TryToInt(string text, int defaultValue)
        {
            return int.TryParse(text, out int value) ? value : defaultValue;
        }
    }

    public static class ObjectExtensions
    {
        public static bool IsNull(this object value)
        {
            return value == null;
        }
    }
}
