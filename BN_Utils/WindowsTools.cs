/*
 * Holds WPF window helpers: showing a window centred, finding open windows by type, and key
 * filters for text boxes. The key filters let editing keys through, map digit and letter keys to a
 * single character, and set Handled to block everything else.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MaterialDesignThemes.Wpf;

namespace BN_Utils
{
    public static class WindowsTools
    {
        /// <summary>
        /// 居中显示窗口 (isDialog: 模态)
        /// </summary>
        public static void WindowCenter(Window window, bool isDialog)
        {
            window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            if (isDialog)
            {
                window.ShowDialog();
            }
            else
            {
                window.Show();
            }
        }

        /// <summary>
        /// 取得已打开的 T 类型 (窗口类或窗口实现的接口) 窗口; count = 已打开的个数
        /// </summary>
        public static T GetWindowThroughType<T>(out int count) where T : class
        {
            // OfType also matches an interface T, and without a running application the count is 0
            // and the result null.
            var windows = Application.Current == null ? new T[0] : Application.Current.Windows.OfType<T>().ToArray();
            count = windows.Length;
            return windows.FirstOrDefault();
        }

        /// <summary>
        /// 手机号输入: 只收数字, 最多 11 位
        /// </summary>
        public static void DefMobilePreNKeyDown(TextBox textBox, KeyEventArgs e)
        {
            if (IsEditKey(e.Key))
            {
                return;
            }
            // Blocks keys that aren't digits, and any digit once the text already has 11
            // characters, even if part of it is selected.
            e.Handled = KeyText(e.Key) == null || char.IsDigit(KeyText(e.Key)[0]) == false || (textBox != null && textBox.Text.Length >= 11);
        }

        /// <summary>
        /// 输入的键须符合 pattern, 内容不超过 maxLen 位; 否则拦下并在 snackbar 上提示
        /// </summary>
        public static void defCheckTheRegexValParse(TextBox textBox, KeyEventArgs e, string pattern, int maxLen, Snackbar snackbar)
        {
            if (IsEditKey(e.Key))
            {
                return;
            }
            string text = KeyText(e.Key);
            // Letters are matched as lowercase no matter the Shift state, and keys that map to no
            // character are always refused with a tip.
            if (text == null || !Regex.IsMatch(text, pattern))
            {
                e.Handled = true;
                SnackbarTools.ShowTip("输入的内容格式不正确", snackbar);
            }
            else if (textBox != null && textBox.Text.Length - textBox.SelectionLength >= maxLen)
            {
                e.Handled = true;
                SnackbarTools.ShowTip("最多输入" + maxLen + "位", snackbar);
            }
        }

        private static bool IsEditKey(Key key)
        {
            // These keys pass unfiltered so editing and navigation still work once the length
            // limit is reached.
            return key == Key.Back || key == Key.Delete || key == Key.Left || key == Key.Right || key == Key.Tab || key == Key.Enter;
        }

        /// <summary>
        /// Maps number row and numpad keys to "0"–"9" and A–Z to "a"–"z"; for example, NumPad7
        /// gives "7", and any other key gives null.
        /// </summary>
        private static string KeyText(Key key)
        {
            if (key >= Key.D0 && key <= Key.D9)
            {
                return ((char)('0' + (key - Key.D0))).ToString();
            }
            if (key >= Key.NumPad0 && key <= Key.NumPad9)
            {
                return ((char)('0' + (key - Key.NumPad0))).ToString();
            }
            if (key >= Key.A && key <= Key.Z)
            {
                return ((char)('a' + (key - Key.A))).ToString();
            }
            return null;
        }
    }
}
