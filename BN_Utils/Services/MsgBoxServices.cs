namespace BN_Utils.Services
{
    /// <summary>
    /// 提示框 => MessageBoxDlg
    /// </summary>
    public class MsgBoxServices
    {
        public static MsgBoxServices Instance { get; } = new MsgBoxServices();

        /// <summary>
        /// 显示消息 (owner 为调用者, 不使用)
        /// </summary>
        public void Show(object owner, string msg)
        {
            MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, string.Empty, System.Windows.MessageBoxButton.OK);
        }
    }
}
