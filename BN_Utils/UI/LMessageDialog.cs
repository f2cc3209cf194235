/*
 * Shows a message dialog whose title depends on type, owned by the active window, and can close it
 * on its own after a delay using a dispatcher timer.
 */
using System.Windows;
using System.Windows.Threading;

namespace BN_Utils.UI
{
    /// <summary>
    /// 自动关闭的提示框
    /// </summary>
    public class LMessageDialog
    {
        /// <summary>
        /// 显示 msg, 经过 closeMilliseconds 毫秒后自动关闭 (0 = 不自动关闭)
        /// </summary>
        /// <param name="type">0 提示, 1 错误</param>
        public void ShowMsg(string msg, int type, int closeMilliseconds)
        {
            // Any type other than 1 gets the "提示" title.
            var dlg = new MessageBoxDlg.MessageBoxDlg(msg) { Title = type == 1 ? "错误" : "提示" };
            dlg.Owner = MessageBoxDlg.MessageBoxDlg.ActiveWindow();
            if (closeMilliseconds > 0)
            {
                // The timer ticks on the UI thread and stops itself, so it fires only once. A
                // closeMilliseconds of 0 or less sets no timer.
                var timer = new DispatcherTimer { Interval = System.TimeSpan.FromMilliseconds(closeMilliseconds) };
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    dlg.Close();
                };
                timer.Start();
            }
            dlg.Show();
        }
    }
}
