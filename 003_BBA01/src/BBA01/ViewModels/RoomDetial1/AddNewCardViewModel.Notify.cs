namespace BBA01.ViewModels.RoomDetial1
{
    /// <summary>
    /// 补卡面板: 提示与读卡状态
    /// </summary>
    public partial class AddNewCardViewModel
    {
        /// <summary>
        /// 读卡结束后回车键可再次确认
        /// </summary>
        public bool ProcessEnterCommand { get; set; }

        /// <summary>
        /// 提示 (seconds / type 为原提示框的停留时间与样式)
        /// </summary>
        public void ShowNotifyDialog(string title, string message, int seconds, int type)
        {
            MessageBoxDlg.MessageBoxDlg.MessageBoxEx(message, title, System.Windows.MessageBoxButton.OK);
        }
    }
}
