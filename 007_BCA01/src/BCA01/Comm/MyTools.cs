/*
 * Parses user-typed numbers, including full-width digits, and builds the prompt shown when the
 * input is not a number.
 */
using System.Globalization;

namespace BCA01.ExtensionMethods
{
    public static class MyTools
    {
        /// <summary>
        /// 输入的数量 (全角数字也可) => 数值; 不是数值时为 null
        /// </summary>
        public static double? ToZenDoubleOrNull(string text)
        {
            // FormKC folds full-width characters to ASCII, so "１２．５" becomes "12.5"; null is
            // treated as empty text.
            string half = (text ?? "").Normalize(System.Text.NormalizationForm.FormKC).Trim();
            // With invariant culture, "1,234.5" gives 1234.5, while empty or invalid text gives
            // null instead of throwing.
            return double.TryParse(half, NumberStyles.Number, CultureInfo.InvariantCulture, out var value) ? value : (double?)null;
        }
    }

    /// <summary>
    /// 提示文字
    /// </summary>
    public static class MyMessages
    {
        public const string CountedAmount = "数量";

        /// <summary>
        /// item 须为数字
        /// </summary>
        public static string ErISInt(string item) => item + "请输入数字";
    }
}
