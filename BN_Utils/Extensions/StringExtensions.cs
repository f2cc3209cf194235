/*
 * Extension methods that parse strings with TryParse. Null, non-numeric or out-of-range text
 * returns the given default instead of throwing.
 */
namespace BN_Utils.Extensions
{
    /// <summary>
    /// 文字转数字, 不能转换时为缺省值
    /// </summary>
    public static class StringExtensions
    {
        public static long SafeToLong(this string value, long defaultValue)
        {
            long result;
            return long.TryParse(value, out result) ? result : defaultValue;
        }

        public static int SafeToInt(this string value, int defaultValue)
        {
            int result;
            return int.TryParse(value, out result) ? result : defaultValue;
        }
    }
}
