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
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null)
                return Task.FromResult(MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, "错误", MessageBoxButton.OK));
            return dispatcher.InvokeAsync(() => MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, "错误", MessageBoxButton.OK)).Task;
        }
    }
}
