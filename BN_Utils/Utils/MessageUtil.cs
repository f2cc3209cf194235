/*
 * Shows an error dialog without blocking the caller; the returned task completes with the button
 * the user pressed.
 */
using System.Threading.Tasks;
using System.Windows;

namespace BN_Utils.Utils
{
    public static class MessageUtil
    {
        /// <summary>
        /// 错误提示框 (不阻塞调用方), 完成时为按下的按钮
        /// </summary>
        public static Task<MessageBoxResult> ShowErrorAsync(string msg, string title)
        {
            return MessageBoxDlg.MessageBoxDlg.ShowAsync(msg, title);
        }
    }
}
