/*
 * Lenient conversions from any object to int or double that return 0 instead of throwing when the
 * value cannot be parsed.
 */
using System;
using System.Globalization;

namespace BN_Base.Utils
{
    /// <summary>
    /// 转换 (无法转换时为 0)
    /// </summary>
    public static class ConvertExtensions
    {
        public static int ToInt(this object value)
        {
            // Floating-point and decimal values are rounded half away from zero rather than parsed
            // as text, so 2.5 becomes 3 and -2.5 becomes -3.
            if (value is double || value is decimal || value is float)
            {
                return (int)Math.Round(Convert.ToDecimal(value), MidpointRounding.AwayFromZero);
            }
            // Other values go through invariant-culture text. A null gives an empty string and
            // therefore 0, and the text "12.7" fails integer parsing and also gives 0.
            return int.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), out int result) ? result : 0;
        }

        public static double ToDouble(this object value)
        {
            // NumberStyles.Any with the invariant culture accepts forms such as "1,234.5" (giving
            // 1234.5) or " 3e2 " (giving 300). Anything it cannot parse gives 0.
            return double.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out double result) ? result : 0;
        }
    }
}
