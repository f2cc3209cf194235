/*
 * A message box helper with its own icon and result enums that forwards to
 * MessageBoxDlg.MessageBoxEx.
 */
using System.Windows;

namespace BN_Utils
{
    /// <summary>
    /// 提示框 (带所属窗口的写法) => MessageBoxDlg
    /// </summary>
    public class MessageBoxShow
    {
        public enum MessageBoxIcon { None, Information, Warning, Error }

        /// <summary>
        /// Inside this class, MessageBoxResult means this nested enum and hides
        /// System.Windows.MessageBoxResult.
        /// </summary>
        public enum MessageBoxResult { None, OK, Cancel, Yes, No }

        private readonly Window owner;

        public MessageBoxShow(Window owner = null)
        {
            this.owner = owner;
        }

        public void ShowError(string msg)
        {
            // Shown with an empty title and a single OK button.
            MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, string.Empty, MessageBoxButton.OK);
        }

        public static void Show(Window form, string params_msg, string params_caption, MessageBoxButton button, MessageBoxIcon icon, MessageBoxResult defaultResult)
        {
            // The dialog's result is not returned to the caller.
            MessageBoxDlg.MessageBoxDlg.MessageBoxEx(params_msg, params_caption, button);
        }
    }
}
