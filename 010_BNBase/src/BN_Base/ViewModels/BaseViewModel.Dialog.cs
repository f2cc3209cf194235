using System;
using Utility.Tool.Controls.Receiver;

namespace BN_Base.ViewModels {
    /// <summary>
    /// 按消息编码的提示窗口、窗口标题与列表刷新 (调用方的写法)
    /// </summary>
    public partial class BaseViewModel {
        private string windowTitle;

        /// <summary>
        /// 视图的标题 (ModifyTitleWindow)
        /// </summary>
        public string WindowTitle {
            get => windowTitle;
            set => SetProperty(ref windowTitle, value);
        }

        /// <summary>
        /// 请求刷新列表 (RefreshExplorer), 显示列表的视图模型接收
        /// </summary>
        public static event Action ExplorerRefreshing;

        /// <summary>
        /// 提示窗口归属本视图模型 (标题)
        /// </summary>
        public void ShowDialog(WindowShowDialog window) {
            if (!string.IsNullOrEmpty(WindowTitle)) {
                window.Title = WindowTitle;
            }
        }

        /// <summary>
        /// 在提示窗口显示编码的消息
        /// </summary>
        public void ShowMessage(WindowShowDialog window, string code, params string[] args) {
            window.Show(code, args);
        }

        /// <summary>
        /// 以编码的文字作标题
        /// </summary>
        public void ModifyTitleWindow(string code) {
            WindowTitle = WindowShowDialog.GetMessage(code);
        }

        /// <summary>
        /// 记下异常, 显示在错误行
        /// </summary>
        public void ErrorMsg(Exception ex) {
            BN_Utils.LogHelper.Error(ex);
            ErrMessage = ex.Message;
        }

        /// <summary>
        /// 视图模型间的消息
        /// </summary>
        public BN_Base.Messaging.Messenger MessengerInstance => BN_Base.Messaging.Messenger.Default;

        /// <summary>
        /// 刷新列表
        /// </summary>
        public void RefreshExplorer() {
            ExplorerRefreshing?.Invoke();
        }
    }
}
