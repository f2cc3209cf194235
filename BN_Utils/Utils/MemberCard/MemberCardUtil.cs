/*
 * Checks whether text parses as a number using invariant-culture number style. For example,
 * "1,234.5" passes, "1.234,5" fails, and null gives false.
 */
using System.Globalization;

namespace BN_Utils.Utils.MemberCard
{
    /// <summary>
    /// 会员卡金额输入
    /// </summary>
    public static class MemberCardUtil
    {
        /// <summary>
        /// 是否为金额数字
        /// </summary>
        public static bool IsNumeric(string text)
        {
            return double.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out _);
        }
    }
}
