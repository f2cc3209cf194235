/*
 * Blocking OK box titled 错误; returns OK, or None when closed without a click.
 */
using System.Windows;

namespace Utility.Tool.Controls
{
    /// <summary>
    /// 错误提示框 => MessageBoxDlg
    /// </summary>
    public static class MsgBoxEx
    {
        public static MessageBoxResult ShowErr(string msg)
        {
            return MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, "错误", MessageBoxButton.OK);
        }
    }
}
