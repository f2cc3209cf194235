using BN_Utils.Utils.Message;

namespace BN_Base.ViewModels {
    /// <summary>
    /// 视图上的状态行/错误行 (调用方的写法)
    /// </summary>
    public partial class BaseViewModel {
        private string errMessage;
        private string statusMessage;

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrMessage {
            get => errMessage;
            set => SetProperty(ref errMessage, value);
        }

        /// <summary>
        /// 状态信息
        /// </summary>
        public string StatusMessage {
            get => statusMessage;
            set => SetProperty(ref statusMessage, value);
        }

        /// <summary>
        /// 在错误行显示
        /// </summary>
        public void ShowErr(string msg) {
            ErrMessage = msg;
        }

        /// <summary>
        /// 在状态行显示 (失败的显示在错误行)
        /// </summary>
        public void ShowMsg(string msg, bool isSuccess = true, bool isAutoClose = true, string color = null) {
            StatusMessage = msg;
            ErrMessage = isSuccess ? string.Empty : msg;
        }

        /// <summary>
        /// 清空状态行
        /// </summary>
        public void OnShowMsg() {
            ShowMsg(string.Empty);
        }

        /// <summary>
        /// 遮罩提示: isFinish 完成, isError 失败
        /// </summary>
        public void ShowMaskBox(string msg, bool isFinish = false, bool isError = false) {
            ShowMsg(msg, !isError);
        }

        /// <summary>
        /// 遮罩层提示: 显示在状态行
        /// </summary>
        public void ShowMessage(MessageInfo message) {
            ShowMsg(message?.Content);
        }

        /// <summary>
        /// 通知这些属性已变更
        /// </summary>
        public void UpdatePropertys(params string[] propertyNames) {
            foreach (string name in propertyNames) {
                RaisePropertyChanged(name);
            }
        }
    }
}
