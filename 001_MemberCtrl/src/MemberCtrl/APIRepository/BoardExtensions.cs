/*
 * Logs the message with its status code, then shows the text in the target window's TextBlock
 * named messageBoard, if the window has one. The text is set through the target's
 * Dispatcher.Invoke, so the caller waits until the UI thread has applied it.
 */
using System.Windows;
using System.Windows.Controls;
using BN_Utils;

namespace MemberCtrl.APIRepository
{
    /// <summary>
    /// 窗口上的提示板 (名为 messageBoard 的 TextBlock)
    /// </summary>
    public static class BoardExtensions
    {
        public static void WriteBoardMsg(this Window window, Window target, string msg, MessageBoardStatusCode code, int times = 0)
        {
            LogHelper.Info(code + " " + msg);
            target.Dispatcher.Invoke(() =>
            {
                if (target.FindName("messageBoard") is TextBlock board)
                {
                    board.Text = msg;
                }
            });
        }
    }
}
