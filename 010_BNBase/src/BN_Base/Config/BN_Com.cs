/*
 * Checks money input in a TextBox by building the text an edit would produce and testing its
 * shape.
 */
using System.Globalization;
using System.Windows.Controls;

namespace BN_Base.Config
{
    /// <summary>
    /// 输入校验
    /// </summary>
    public static class BN_Com
    {
        /// <summary>
        /// 在 textBox 的光标处输入 text 后是否仍是金额 (非负, 最多两位小数)
        /// </summary>
        public static bool CheckIsValidDecimalText(TextBox textBox, string text)
        {
            string current = textBox.Text ?? string.Empty;
            // Clamps caret and selection to the text so Remove stays in range. For example, text
            // "12.3" with the caret at 4, no selection and "4" typed gives "12.34".
            int start = System.Math.Min(textBox.SelectionStart, current.Length);
            string result = current.Remove(start, System.Math.Min(textBox.SelectionLength, current.Length - start)).Insert(start, text ?? string.Empty);
            return IsValidDecimalText(result);
        }

        /// <summary>
        /// 是否为金额的输入 (可为 "" 或以 "." 结尾的未完成输入)
        /// </summary>
        public static bool IsValidDecimalText(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return true;
            }
            int dot = text.IndexOf('.');
            // Rejects a second dot or more than two digits after it. For example, "1.234" has dot
            // 1 and 5-1-1 = 3 digits after it, so it fails.
            if (dot >= 0 && (text.IndexOf('.', dot + 1) >= 0 || text.Length - dot - 1 > 2))
            {
                return false;
            }
            // Without AllowLeadingSign a minus sign fails, which keeps values non-negative; "."
            // alone is allowed as an unfinished entry.
            return text == "." || decimal.TryParse(text, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out _);
        }
    }
}
