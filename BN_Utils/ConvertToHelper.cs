/*
 * Parses text to an int, returning defaultValue for null, non-numeric or out-of-range input.
 */
namespace BN_Utils
{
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
}
