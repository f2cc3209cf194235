/*
 * Error box titled 错误, queued on the UI dispatcher; the task completes with the button pressed
 * once the box closes.
 */
using System.Threading.Tasks;
using System.Windows;

namespace Utility.Tool.Controls.Util
{
    /// <summary>
    /// 提示框 (MessageBoxDlg)
    /// </summary>
    public static class MessageBoxEx
    {
        public static Task<MessageBoxResult> ShowErrorAsync(string msg)
        {
            return MessageBoxDlg.MessageBoxDlg.ShowAsync(msg, "错误");
        }
    }
}
