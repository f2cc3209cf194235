namespace BN_Base.ViewModels {
    /// <summary>
    /// 正在处理 (调用方的写法)
    /// </summary>
    public partial class BaseViewModel {
        private bool isBusy;

        /// <summary>
        /// 正在处理中
        /// </summary>
        public bool IsBusy {
            get => isBusy;
            set => SetProperty(ref isBusy, value);
        }
    }
}
