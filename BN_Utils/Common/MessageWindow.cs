namespace BN_Utils.Common
{
    /// <summary>
    /// 提示框 (MessageBoxDlg) 与忙碌遮罩 (UIHelper)
    /// </summary>
    public static class MessageWindow
    {
        /// <summary>
        /// 显示消息, type: "E" 错误 / "W" 警告 / 其他 提示
        /// </summary>
        public static void ShowMessage(string msg, string type)
        {
            string title = type == "E" ? "错误" : type == "W" ? "警告" : "提示";
            MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, title, System.Windows.MessageBoxButton.OK);
        }

        public static void CloseLoadingIndicator()
        {
            Helpers.UIHelper.CloseLoading();
        }
    }
}
