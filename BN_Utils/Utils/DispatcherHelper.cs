/*
 * Runs work on the application's dispatcher, or on the current thread's dispatcher when there is
 * no Application. Work is either queued without waiting, with an optional delay, or run as an
 * awaitable call that returns its result.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace BN_Utils.Utils
{
    /// <summary>
    /// 在界面线程上执行
    /// </summary>
    public static class DispatcherHelper
    {
        /// <summary>
        /// Looked up on every access, so with no Application the result depends on which thread
        /// reads it.
        /// </summary>
        private static Dispatcher Dispatcher => Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;

        /// <summary>
        /// 界面线程的 Dispatcher
        /// </summary>
        public static Dispatcher UIDispatcher => Dispatcher;

        /// <summary>
        /// 排入界面线程 (可延时), 不等待
        /// </summary>
        public static void RunAsync(Action action, TimeSpan delay = default(TimeSpan))
        {
            if (delay > TimeSpan.Zero)
            {
                // The delay passes off the UI thread. The continuation calls RunAsync again with
                // no delay, and that call queues the action through BeginInvoke.
                Task.Delay(delay).ContinueWith(t => RunAsync(action));
                return;
            }
            Dispatcher.BeginInvoke(action);
        }

        /// <summary>
        /// 在界面线程上执行并取得结果
        /// </summary>
        public static Task<T> CallOnUIThread<T>(Func<Task<T>> func)
        {
            // InvokeAsync gives a task of the inner task. Unwrap turns that into one task that
            // completes with func's result or its fault.
            return Dispatcher.InvokeAsync(func).Task.Unwrap();
        }
    }
}
