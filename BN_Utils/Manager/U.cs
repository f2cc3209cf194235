using System.Windows;

namespace BN_Utils.Manager
{
    /// <summary>
    /// 提示框 (MessageBoxDlg)
    /// </summary>
    public static class U
    {
        public static class M
        {
            /// <summary>
            /// 提示, 不等待 (可在后台线程调用; 界面线程此时可能在等待)
            /// </summary>
            public static void Msg(ShowMessageType type, string msg, bool wait, int showMs)
            {
                MessageBoxDlg.MessageBoxDlg.ShowAsync(msg, string.Empty);
            }

            /// <summary>
            /// 询问; 按下确定为 true
            /// </summary>
            public static bool MsgAsk(string msg)
            {
                return MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, "提示", MessageBoxButton.OKCancel) == MessageBoxResult.OK;
            }
        }
    }
}
