/*
 * Blocking box wrappers over MessageBoxDlg.MessageBoxEx: the three-argument Show fixes the buttons
 * to OK and forwards to the four-argument one, which returns the button pressed, or None when the
 * box is closed without a click.
 */
using System.Windows;

namespace Utility.Tool
{
    public enum MsgImage
    {
        Information,
        Warning,
        Error
    }

    /// <summary>
    /// 提示框 (MessageBoxDlg)
    /// </summary>
    public static class CusMessageBox
    {
        public static MessageBoxResult Show(string msg, string title, MsgImage image)
        {
            return Show(msg, title, MessageBoxButton.OK, image);
        }

        public static MessageBoxResult Show(string msg, string title, MessageBoxButton button, MsgImage image)
        {
            return MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, title, button);
        }
    }
}
