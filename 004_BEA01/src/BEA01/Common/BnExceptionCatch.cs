/*
 * Runs an action on the thread pool. When the action throws the chosen exception type, the error
 * is logged, its message is shown on the dispatcher's thread and the optional error callback runs.
 * finalFunc runs on the dispatcher thread whether the action succeeded or failed. Exceptions of
 * other types fault the returned task after finalFunc has run.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;
using BN_Utils;

namespace BEA01.Common
{
    /// <summary>
    /// 在后台执行, 服务端拒绝时在界面线程提示
    /// </summary>
    public static class BnExceptionCatch
    {
        public static Task Catch<TException>(object owner, Dispatcher dispatcher, Action action, Action finalFunc = null, Action excptFunc = null)
            where TException : Exception
        {
            return Task.Run(() =>
            {
                try
                {
                    action();
                }
                catch (TException ex)
                {
                    LogHelper.Error("BEA01", ex);
                    // Invoke blocks the pool thread until the message box is closed and excptFunc
                    // has run, so finalFunc always comes after them.
                    dispatcher.Invoke(() =>
                    {
                        MessageBoxDlg.MessageBoxDlg.Show(ex.Message);
                        excptFunc?.Invoke();
                    });
                }
                finally
                {
                    if (finalFunc != null)
                    {
                        dispatcher.Invoke(finalFunc);
                    }
                }
            });
        }
    }
}
