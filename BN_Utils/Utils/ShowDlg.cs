/*
 * Shows a message box synchronously and passes the chosen MessageBoxResult to a callback.
 * ErrorMessageBox holds the type and button enums that callers pass in.
 */
using System;
using System.Windows;

namespace BN_Utils.Utils
{
    /// <summary>
    /// 提示框 (MessageBoxDlg): 关闭后以结果回调
    /// </summary>
    public class ShowDlg
    {
        private static readonly ShowDlg instance = new ShowDlg();

        public static ShowDlg GetInstance()
        {
            return instance;
        }

        public void Show(string title, string msg, ErrorMessageBox.MessageType type, ErrorMessageBox.MessageBoxButtons buttons, Action<object> callback)
        {
            MessageBoxResult result = MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, title,
                buttons == ErrorMessageBox.MessageBoxButtons.OKCancel ? MessageBoxButton.OKCancel : MessageBoxButton.OK);
            // The callback receives the result boxed as an object, after the dialog has closed.
            callback?.Invoke(result);
        }
    }

    public static class ErrorMessageBox
    {
        public enum MessageType
        {
            Information,
            Warning,
            Error
        }

        public enum MessageBoxButtons
        {
            OK,
            OKCancel
        }
    }
}
