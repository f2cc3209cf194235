/*
 * Installs the program's error handler into AppInvoke and supplies a default handler that logs the
 * error and shows a message.
 */
using System;

namespace BN_Utils.CoreModule.AppInvoke
{
    public static class BnAppInvokeModule
    {
        /// <summary>
        /// 挂上程序的错误处理
        /// </summary>
        public static void BnHookInvoke(Action<object, string> errInvoke)
        {
            Log.AppInvoke.ErrInvoke = errInvoke;
        }

        /// <summary>
        /// 默认的错误处理: 记日志并弹出提示
        /// </summary>
        public static void BnErrInvoke(object sender, string msg)
        {
            // The log line is prefixed with the sender's type name: a sender of type Foo gives
            // "Foo: msg", and a null sender gives just msg.
            LogHelper.Error((sender == null ? string.Empty : sender.GetType().Name + ": ") + msg);
            MessageBoxDlg.MessageBoxDlg.Show(msg);
        }
    }
}
