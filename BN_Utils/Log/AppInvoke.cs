/*
 * Holds the program's error handler and runs actions on the WPF UI thread.
 */
using System;
using System.Windows;

namespace BN_Utils.Log
{
    /// <summary>
    /// 在界面线程上执行, 以及把错误交给程序挂上的错误处理
    /// </summary>
    public static class AppInvoke
    {
        /// <summary>
        /// 程序的错误处理 (由 BnAppInvokeModule.BnHookInvoke 挂上)
        /// </summary>
        public static Action<object, string> ErrInvoke { get; set; }

        /// <summary>
        /// 在界面线程上执行 action (已在界面线程或没有界面时直接执行)
        /// </summary>
        public static void BnEventInvokeAuto(Action action)
        {
            // Application.Current is null outside a running WPF app, so in that case the action
            // runs on the calling thread.
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                // Invoke blocks the calling thread until the action has finished on the UI thread.
                // Exceptions from the action reach the caller.
                dispatcher.Invoke(action);
            }
        }

        /// <summary>
        /// Falls back to BnAppInvokeModule.BnErrInvoke, which logs and shows a message, until a
        /// handler has been hooked in.
        /// </summary>
        public static void BnErrInvoke(object sender, string msg)
        {
            (ErrInvoke ?? CoreModule.AppInvoke.BnAppInvokeModule.BnErrInvoke)(sender, msg);
        }
    }
}
