/*
 * Shows msg untitled in a blocking box: Ok gives an OK button, any other value OK and Cancel.
 */
using System.Windows;

namespace Utility.Tool.Controls.CustomizeWindow
{
    /// <summary>
    /// 提示框 => MessageBoxDlg
    /// </summary>
    public static class MsgBox
    {
        public static MessageBoxResult Show(string msg, ECustomizeMessageBoxType type)
        {
            return MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, string.Empty, type == ECustomizeMessageBoxType.Ok ? MessageBoxButton.OK : MessageBoxButton.OKCancel);
        }
    }
}
