/*
 * Blocking OK box, titled 提示 unless given; returns OK, or None when closed without a click.
 */
using System.Windows;

namespace Utility.Tool.Controls.CustomMessageBox
{
    /// <summary>
    /// 提示框 => MessageBoxDlg
    /// </summary>
    public static class ECusMessageBox
    {
        public static MessageBoxResult Show(string msg, string title = "提示")
        {
            return MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, title, MessageBoxButton.OK);
        }
    }
}
