/*
 * Shows an OK-only message box. DialogTitle is used as the message text and the constructor's
 * title as the caption, while name and icon are not stored.
 */
using System.Windows;

namespace BEA01.Views
{
    public enum MessageDialogImg
    {
        Info,
        Warning,
        Error
    }

    /// <summary>
    /// 提示框 (MessageBoxDlg): DialogTitle 为提示的文字
    /// </summary>
    public class AlertDialog
    {
        private readonly string title;

        public AlertDialog(string name, string title, string icon)
        {
            this.title = title;
        }

        public string DialogTitle { get; set; }

        public MessageDialogImg IconType { get; set; }

        public bool? ShowDialog()
        {
            // Returns true only for OK. Any other result, such as closing the dialog, gives false.
            return MessageBoxDlg.MessageBoxDlg.MessageBoxEx(this.DialogTitle, this.title, MessageBoxButton.OK) == MessageBoxResult.OK;
        }
    }
}
