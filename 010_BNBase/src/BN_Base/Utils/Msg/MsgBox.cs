/*
 * Shows a modal message box with the given title and text and only an OK button. Note that
 * MessageBoxEx takes the message before the title.
 */
namespace BN_Base.Utils.Msg
{
    /// <summary>
    /// 模态提示 => MessageBoxDlg
    /// </summary>
    public static class MsgBox
    {
        public static void ShowModelDialog(string title, string msg) => MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, title, System.Windows.MessageBoxButton.OK);
    }
}
