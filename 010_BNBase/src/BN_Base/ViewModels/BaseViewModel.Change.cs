/*
 * Loads data for each loading status of a Complex. The form's Url and Params are sent as a Post
 * request, and the reply is passed to OnStatusLoaded, which subclasses override. A failed request
 * shows its message on the error line and does not stop the remaining statuses.
 */
using System.Linq;
using BN_Base.Comm;
using BN_Base.Net;

namespace BN_Base.ViewModels {
    /// <summary>
    /// 状态切换 (调用方的写法): 加载状态向服务端请求, 结果交给 OnStatusLoaded, 失败显示在错误行
    /// </summary>
    public partial class BaseViewModel {
        public void change(Complex complex) {
            // OfType skips any status that is not a LoadingStatus.
            foreach (LoadingStatus status in complex.Statuses.OfType<LoadingStatus>()) {
                try {
                    OnStatusLoaded(status.Form, NetUtil.httpRequest(status.Form.Url, HttpType.Post, status.Form.Params));
                }
                catch (BnException ex) {
                    // Only BnException is caught here; other exceptions leave the loop and reach
                    // the caller.
                    ShowErr(ex.Message);
                }
            }
        }

        /// <summary>
        /// 加载完成: form 的请求得到 data
        /// </summary>
        protected virtual void OnStatusLoaded(LoadFormModel form, object data) {
        }
    }
}
