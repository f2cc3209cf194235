using System.Windows;

namespace Messages
{
    /// <summary>
    /// 确认框 (转到 MessageBoxDlg)
    /// </summary>
    public static class MessageBoxDlg
    {
        /// <summary>
        /// yesNo 为 true 时为 是/否 确认框, 否则为提示框
        /// </summary>
        public static DialogResult ShowDialog(string message, string title, bool yesNo)
        {
            MessageBoxResult result = global::MessageBoxDlg.MessageBoxDlg.MessageBoxEx(message, title, yesNo ? MessageBoxButton.YesNo : MessageBoxButton.OK);
            return result == MessageBoxResult.Yes || result == MessageBoxResult.OK ? DialogResult.Yes : DialogResult.No;
        }
    }
}
