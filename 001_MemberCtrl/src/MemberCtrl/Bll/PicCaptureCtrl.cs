/*
 * Runs face authentication for the member of the FaceAuthView that hosts the given Snackbar.
 * OpenPic starts a server auth task and polls the result every PollInterval, up to PollTimes
 * attempts. It then stops the task and closes the view with true or false. With the defaults of 1
 * second and 30 attempts, the wait ends after about 30 seconds if no final status arrives.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using BN_Base.Comm;
using BN_Utils;
using MaterialDesignThemes.Wpf;
using MemberCtrl.IServices;
using MemberCtrl.Models.Face;
using MemberCtrl.Views;

namespace MemberCtrl.Bll
{
    /// <summary>
    /// 人脸认证: 服务端的认证任务 (开任务 => 轮询结果 => 关任务), 结果关闭认证窗口
    /// </summary>
    public class PicCaptureCtrl
    {
        /// <summary>
        /// 认证通过 / 未通过
        /// </summary>
        public const int AUTH_OK = 1;
        public const int AUTH_FAILED = 2;

        public IMemberService Service { get; set; } = new IServices.MemberService.MemberService();

        /// <summary>
        /// 轮询间隔与次数
        /// </summary>
        public TimeSpan PollInterval { get; set; } = TimeSpan.FromSeconds(1);
        public int PollTimes { get; set; } = 30;

        /// <summary>
        /// async void: the caller gets control back at the first await, and a BnException from any
        /// service call ends the run with only a snackbar tip.
        /// </summary>
        public async void OpenPic(Snackbar snackbar)
        {
            var view = Window.GetWindow(snackbar) as FaceAuthView;
            string memberId = view?.memberId;
            try
            {
                this.Service.StartFaceAuth(new { memberId });
                SnackbarTools.ShowTip("请正对人脸采集设备", snackbar);
                MCFaceAuthModel result = null;
                // Polling stops early once the status is AUTH_OK or AUTH_FAILED; any other status
                // or a null result keeps polling until PollTimes attempts. A PollTimes of 0 skips
                // polling and ends as not passed.
                for (int i = 0; i < this.PollTimes && (result == null || (result.status != AUTH_OK && result.status != AUTH_FAILED)); i++)
                {
                    await Task.Delay(this.PollInterval);
                    result = this.Service.QueryMCValidateResult(new { memberId });
                }
                // Runs after the loop whatever the outcome, a timeout included.
                this.Service.StopFaceAuth(new { memberId });
                if (result?.status == AUTH_OK)
                {
                    if (view != null)
                    {
                        // On success, the view's memberId is replaced by the card number the
                        // service returned.
                        view.memberId = result.cardNo;
                    }
                    SnackbarTools.ShowTip("认证通过", snackbar);
                    view?.OnCloseWindow(true);
                    return;
                }
                // Reached alike on AUTH_FAILED, on timeout and on a null result.
                SnackbarTools.ShowTip("认证未通过", snackbar);
                view?.OnCloseWindow(false);
            }
            catch (BnException ex)
            {
                SnackbarTools.ShowTip(ex.Message, snackbar);
            }
        }
    }
}
