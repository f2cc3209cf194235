/*
 * An icon enum plus two static message-box helpers, both forwarding to MessageBoxDlg.MessageBoxEx.
 */
using System.Windows;

namespace MessageBoxDlg
{
    /// <summary>
    /// 提示框图标
    /// </summary>
    public enum PackIcoKindType
    {
        None,
        Info,
        Warning,
        Error
    }

    /// <summary>
    /// 提示框 => MessageBoxDlg
    /// </summary>
    public static class MessageBoxTool
    {
        public static MessageBoxResult ErrorShow(string msg)
        {
            // The title is always "错误", with a single OK button.
            return MessageBoxDlg.MessageBoxEx(msg, "错误", MessageBoxButton.OK);
        }

        /// <summary>
        /// 确认框: 确定为 OK
        /// </summary>
        public static MessageBoxResult Show(string msg, string title, PackIcoKindType icon, string okText, string cancelText)
        {
            // Shows OK and Cancel buttons and returns whatever MessageBoxEx returns for that
            // dialog.
            return MessageBoxDlg.MessageBoxEx(msg, title, MessageBoxButton.OKCancel);
        }
    }
}
