/*
 * Shows an OK-only MessageBoxDlg box. Here the title comes first, the reverse of MessageBoxEx's
 * message-first order.
 */
namespace BN_Utils
{
    /// <summary>
    /// 提示框 (MessageBoxDlg)
    /// </summary>
    public static class MbDlg
    {
        public static void Show(string title, string msg)
        {
            MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, title, System.Windows.MessageBoxButton.OK);
        }
    }
}
