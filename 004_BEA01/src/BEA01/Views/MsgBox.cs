/*
 * Shows a question box from the shared MsgBoxViewModel.XF state: callers set the title, message,
 * optional extra text and callbacks on XF, then call Show. With no Cancel callback only OK is
 * offered; otherwise OK and Cancel are offered, and the callback for the pressed button runs. Also
 * holds logging shorthands and fixed names for the operation log.
 */
using System;
using System.Windows;
using BN_Utils;

namespace BEA01.Views
{
    /// <summary>
    /// 询问框的内容与回调 (MsgBox.Show 显示)
    /// </summary>
    public class MsgBoxViewModel
    {
        public static MsgBoxViewModel XF { get; } = new MsgBoxViewModel();

        public string Title { get; private set; }
        public string Message { get; private set; }
        public string CustomMessage { get; private set; }
        public Action OkCallback { get; private set; }
        public Action Cancel { get; private set; }

        public void setMessage(string title, string msg)
        {
            this.Title = title;
            this.Message = msg;
        }

        public void setCustomMessage(string msg)
        {
            this.CustomMessage = msg;
        }

        public void SetCallback(Action callback)
        {
            this.OkCallback = callback;
            // A new OK callback clears Cancel, so CancelCallback must be called after SetCallback
            // to get an OK/Cancel box.
            this.Cancel = null;
        }

        public void CancelCallback(Action callback)
        {
            this.Cancel = callback;
        }
    }

    /// <summary>
    /// 询问框 (MessageBoxDlg): 有取消回调时为 确定/取消
    /// </summary>
    public class MsgBox : FrameworkElement
    {
        public void Show()
        {
            MsgBoxViewModel m = MsgBoxViewModel.XF;
            // Custom text goes on a new line after Message, and nothing here clears it between
            // calls.
            string msg = string.IsNullOrEmpty(m.CustomMessage) ? m.Message : m.Message + Environment.NewLine + m.CustomMessage;
            MessageBoxResult result = MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, m.Title, m.Cancel == null ? MessageBoxButton.OK : MessageBoxButton.OKCancel);
            (result == MessageBoxResult.OK ? m.OkCallback : m.Cancel)?.Invoke();
        }
    }

    /// <summary>
    /// 界面操作日志
    /// </summary>
    public static class LogIO
    {
        public static void Write(object func, string msg, object app = null)
        {
            // The three parts are joined with spaces, so a null app leaves a trailing space.
            LogHelper.Info(string.Format("{0} {1} {2}", func, msg, app));
        }

        public static void Note(object msg)
        {
            LogHelper.Info(msg?.ToString());
        }
    }

    /// <summary>
    /// 操作日志中的功能与程序名
    /// </summary>
    public static class GlobalApp
    {
        public static string getAppFunc => "BEA01";
        public static string getAppName => "BN_SAAS";
    }
}
