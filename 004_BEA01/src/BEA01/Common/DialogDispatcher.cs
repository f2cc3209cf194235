/*
 * Describes a dialog's text and buttons, shows it through MessageBoxDlg and reduces the outcome to
 * OK or Cancel. GetDialog sets only title and message, so its dialogs show both OK and Cancel.
 */
using System.Windows;

namespace BEA01.Common
{
    /// <summary>
    /// 对话框的内容 (DialogDispatcher.showDialog 以 MessageBoxDlg 显示)
    /// </summary>
    public class DialogCommom
    {
        public string title { get; set; }
        public string message { get; set; }
        public DialogType type { get; set; }
        public DialogShowType showType { get; set; }
        /// <summary>
        /// Defaults to true, so a Cancel button appears unless a caller clears this.
        /// </summary>
        public bool showCancel { get; set; } = true;

        public static DialogCommom GetDialog(string title, string message)
        {
            return new DialogCommom { title = title, message = message };
        }
    }

    public enum DialogType
    {
        Info,
        Warning,
        Error
    }

    public enum DialogShowType
    {
        Alert,
        Confirm
    }

    public enum DialogResult
    {
        OK,
        Cancel
    }

    public static class DialogDispatcher
    {
        public static DialogResult showDialog(DialogCommom dialog)
        {
            MessageBoxResult result = MessageBoxDlg.MessageBoxDlg.MessageBoxEx(dialog.message, dialog.title,
                dialog.showCancel ? MessageBoxButton.OKCancel : MessageBoxButton.OK);
            // Every result other than OK becomes Cancel.
            return result == MessageBoxResult.OK ? DialogResult.OK : DialogResult.Cancel;
        }
    }
}
