/*
 * Puts a text message on a Material Design Snackbar.
 */
using MaterialDesignThemes.Wpf;

namespace BN_Utils
{
    public static class SnackbarTools
    {
        /// <summary>
        /// 在 snackbar 上显示一条提示
        /// </summary>
        public static void ShowTip(string msg, Snackbar snackbar)
        {
            // A null snackbar is ignored and nothing is queued.
            if (snackbar == null)
            {
                return;
            }
            // Runs on the snackbar's own dispatcher, which WPF requires for touching the control,
            // so callers on any thread can use it. A message queue is created the first time it is
            // needed.
            snackbar.Dispatcher.Invoke(() =>
            {
                if (snackbar.MessageQueue == null)
                {
                    snackbar.MessageQueue = new SnackbarMessageQueue();
                }
                snackbar.MessageQueue.Enqueue(msg);
            });
        }
    }
}
