/*
 * Blocks for the result of an async function. On a thread that has a dispatcher, it keeps
 * processing messages while it waits.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace BN_Utils
{
    /// <summary>
    /// 同步等待异步的结果 (界面线程上等待时继续处理消息)
    /// </summary>
    public static class AsyncHelper
    {
        public static T RunSync<T>(Func<Task<T>> func)
        {
            Task<T> task = func();
            // A nested dispatcher frame keeps pumping messages until the task ends. Continuations
            // posted back to this thread can still run instead of deadlocking.
            if (!task.IsCompleted && Dispatcher.FromThread(System.Threading.Thread.CurrentThread) != null)
            {
                var frame = new DispatcherFrame();
                task.ContinueWith(t => frame.Continue = false, TaskScheduler.Default);
                Dispatcher.PushFrame(frame);
            }
            return task.GetAwaiter().GetResult();
        }
    }
}
