/*
 * Shows a prompt with optional OK and Cancel texts, keeps it in the static Shown slot, and lets a
 * MessageBoxDialog created later wait for that prompt to close and get the pressed button.
 * ConfirmDialog passes a MessageDialog's text to the outer dialog type. The global:: qualifier
 * picks the outer MessageBoxDlg.MessageBoxDialog type, not the class of the same name declared in
 * this namespace.
 */
using System.Threading.Tasks;
using System.Windows;

namespace MessageBoxDlg.MessageDialog
{
    /// <summary>
    /// 提示框 (带按钮文字、字号与尺寸的写法) => MessageBoxDlg
    /// </summary>
    public class MessageDialog
    {
        /// <summary>
        /// 最近显示的提示框
        /// </summary>
        internal static global::MessageBoxDlg.MessageBoxDialog Shown { get; private set; }

        public string Message { get; }

        public MessageDialog(string message)
        {
            Message = message;
        }

        /// <summary>
        /// 显示提示 (不阻塞); 有取消文字时带取消
        /// </summary>
        public static global::MessageBoxDlg.MessageBoxDialog displayOkCancelMessage(string title, string msg, string okText, string cancelText,
            int fontSize, int height, int width, int top)
        {
            // A null title becomes an empty string.
            var dialog = new global::MessageBoxDlg.MessageBoxDialog(msg) { Title = title ?? string.Empty };
            // An empty okText leaves MessageOkBtnStr as the dialog sets it.
            if (!string.IsNullOrEmpty(okText))
                dialog.MessageOkBtnStr = okText;
            // The Cancel button is shown only when cancelText has text.
            dialog.MessageCancelBtnIsVisible = !string.IsNullOrEmpty(cancelText);
            if (!string.IsNullOrEmpty(cancelText))
                dialog.MessageCancelBtnStr = cancelText;
            // The call's result is not awaited, so this method returns right away. Shown is set
            // after the call.
            dialog.ShowAsync();
            Shown = dialog;
            return dialog;
        }
    }

    /// <summary>
    /// 最近显示的提示框: ShowAsync 等它关闭, 得到所按的按钮
    /// </summary>
    public class MessageBoxDialog
    {
        /// <summary>
        /// Shown is read once, when this object is built. A prompt shown after that is not seen by
        /// this instance.
        /// </summary>
        private readonly global::MessageBoxDlg.MessageBoxDialog shown = MessageDialog.Shown;

        public Task<MessageBoxResult> ShowAsync()
        {
            // If there is no prompt, or it is already hidden, the task completes at once with its
            // last Result, or with None when no prompt was ever shown.
            if (shown == null || !shown.IsVisible)
                return Task.FromResult(shown?.Result ?? MessageBoxResult.None);
            var closed = new TaskCompletionSource<MessageBoxResult>();
            // TrySetResult ignores a second Closed event, so the task is set only once.
            shown.Closed += (s, e) => closed.TrySetResult(shown.Result);
            return closed.Task;
        }
    }

    /// <summary>
    /// 确认框
    /// </summary>
    public class ConfirmDialog : global::MessageBoxDlg.MessageBoxDialog
    {
        public ConfirmDialog(MessageDialog message) : base(message.Message)
        {
        }
    }
}
