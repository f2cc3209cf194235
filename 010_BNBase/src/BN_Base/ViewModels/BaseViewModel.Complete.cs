/*
 * Lets a view model hand a final JSON result to whoever subscribed to CompletedWithCallback.
 */
using System;

namespace BN_Base.ViewModels {
    /// <summary>
    /// 界面的工作完成时交出结果 (JSON)
    /// </summary>
    public partial class BaseViewModel {
        /// <summary>
        /// 完成时的结果
        /// </summary>
        public event Action<string> CompletedWithCallback;

        public void NotifyCompleteWithCallback(string result) {
            // With no subscriber this does nothing, and the result is dropped.
            CompletedWithCallback?.Invoke(result);
        }
    }
}
