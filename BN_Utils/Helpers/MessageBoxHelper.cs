/*
 * A message type enum and a helper that shows an OK-only box whose title depends on the type.
 */
using System.Windows;

namespace BN_Utils.Helpers
{
    public enum MessageType
    {
        INFO,
        WARNING,
        ERROR
    }

    /// <summary>
    /// 提示框 (MessageBoxDlg), 标题按类型
    /// </summary>
    public static class MessageBoxHelper
    {
        public static MessageBoxResult Show(Window view, string msg, Window owner, MessageType type)
        {
            // ERROR gives "错误" and WARNING gives "警告". INFO and any other value give "提示".
            string title = type == MessageType.ERROR ? "错误" : type == MessageType.WARNING ? "警告" : "提示";
            return MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, title, MessageBoxButton.OK);
        }
    }
}
