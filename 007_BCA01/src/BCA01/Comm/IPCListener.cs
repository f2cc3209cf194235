/*
 * Window helpers: one closes every open AuthorityValidateView, the other awaits an idle dispatcher
 * pass so that queued UI work finishes first.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using BCA01.Views;

namespace BCA01.ViewModels
{
    /// <summary>
    /// 授权对话框: 改价结束后关掉仍开着的授权窗口
    /// </summary>
    public static class IPCListener
    {
        public static void CloseWinDialog()
        {
            // ToList copies the window list before closing, because each Close changes
            // Application.Windows.
            Application.Current?.Windows.OfType<AuthorityValidateView>().ToList().ForEach(w => w.Close());
        }

        /// <summary>
        /// 等界面处理完关窗口后的工作
        /// </summary>
        public static async Task PopWinDialog()
        {
            if (Application.Current != null)
            {
                await Application.Current.Dispatcher.InvokeAsync(() => { }, DispatcherPriority.ContextIdle);
            }
        }
    }
}
