/*
 * Runs the page where a member card's verification code is entered and checked. The submit command
 * shows the main window's MaskCard overlay, then calls authCard on a background task for the card
 * held by VIPCardPayViewModel.instance. On success it writes the returned coupon list and a JSON
 * copy of the response into the shared VIPMemberInfoViewModel, then returns to the main page. On
 * failure it hides the overlay and shows a prompt whose OK button clears AuthCode.
 */
using BCA01;
using BEA01.Dto;
using BEA01.Iservices;
using BEA01.ViewModels.CreditReturn;
using BN_Base.Commands;
using BN_Base.ViewModels;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace BEA01.ViewModels.VIPCardPay
{
    /// <summary>
    /// 会员卡支付 验证码输入页 viewmodel
    /// </summary>
    public class VIPAuthInputViewModel : BaseViewModel
    {
        #region memb
        /// <summary>
        /// 验证码
        /// </summary>
        private string _authCode;
        /// <summary>
        /// 没用
        /// </summary>
        private bool _isShowProgress = false;
        /// <summary>
        /// 没用
        /// </summary>
        private object _progressDialog = null;

        private Iservices.IBEA01Service _bea01Service;

        /// <summary>
        /// 当前用的视图
        /// </summary>
        private Views.VIPAuthInputView _view;
        #endregion

        #region prop
        /// <summary>
        /// 没用
        /// </summary>
        public string Title
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// 验证码
        /// </summary>
        public string AuthCode { get { return _authCode; } set { _authCode = value; } }
        /// <summary>
        /// 没用
        /// </summary>
        public bool IsShowProgress { get { return _isShowProgress; } set { _isShowProgress = value; } }
        /// <summary>
        /// 没用
        /// </summary>
        public object ProgressDialog { get { return _progressDialog; } set { _progressDialog = value; } }

        /// <summary>
        /// 服务接口
        /// </summary>
        private Iservices.IBEA01Service bea01Service
        {
            // Each read creates a new BEA01Service and stores it in the field, so a value passed
            // to the setter is replaced on the next read.
            get { return this._bea01Service = new BEA01.Iservices.BEA01Service.BEA01Service(); }
            set { this._bea01Service = value; }
        }

        public Views.VIPAuthInputView view
        {
            get { return this._view; }
            set { this._view = value; }
        }
        #endregion

        #region command
        /// <summary>
        /// 点击确认按钮回调命令
        /// </summary>
        public DelegateCommand OnSubmitInputCommand { get; set; }
        #endregion

        #region constructor
        /// <summary>
        /// 构造函数 初始化命令
        /// </summary>
        public VIPAuthInputViewModel(Views.VIPAuthInputView view)
        {
            this.view = view;

            this.OnSubmitInputCommand = new DelegateCommand(async (d) => {
                // The grid is looked up by name in the main window; if no MaskCard is found, the
                // overlay steps are skipped on every path and only IsShowProgress changes.
                var mask = Application.Current.MainWindow.FindName("MaskCard") as Grid;
                if (mask != null) {
                    mask.Visibility = Visibility.Visible;
                }

                this.IsShowProgress = true;
                await Task.Run(() => {

                    // The half-second wait runs on the worker thread, so the UI thread is not
                    // blocked while it passes.
                    System.Threading.Thread.Sleep(500);
                    // The typed AuthCode is sent with return_coupon_info "1"; the card number
                    // comes from the shared VIPCardPayViewModel instance, so that page must
                    // already hold the card.
                    var rtn = this.bea01Service.authCard(new authCardRequest() { cdno = VIPCardPayViewModel.instance.CardId, authcode = this.AuthCode, return_coupon_info = "1" });
                    // Any RetCode other than "00000" takes the failure path. That path goes
                    // through the dispatcher because it touches the overlay grid and opens a
                    // dialog.
                    if (rtn.RetCode != "00000") {
                        App.Current.Dispatcher.Invoke(new Action(() => {
                            this.IsShowProgress = false;
                            if (mask != null) {
                                mask.Visibility = Visibility.Collapsed;
                            }
                            //验证失败
                            this.ShowErrMsg(rtn.ErrMsg);
                        }));
                        return;
                    }

                    // Prepends a points row at index 0 so it comes first in the coupon list. The
                    // row carries the response's member id and a count of "0". This runs on the
                    // worker thread, before the dispatcher call below.
                    rtn.Response.coupon_info.Insert(0, new CouponInfo() { memid = rtn.Response.memid, mcount = "0", itype = "积分", gename = "当前积分" });
                    VIPMemberInfoViewModel.getInstance().CouponInfo = rtn.Response.coupon_info;//刷新显示
                    // The JSON is built after the insert above, so the stored data includes the
                    // added points row.
                    VIPMemberInfoViewModel.getInstance().RawAuthData = JsonConvert.SerializeObject(rtn.Response, Formatting.None);

                    // Navigation runs on the UI thread only after the shared member data has been
                    // written.
                    App.Current.Dispatcher.Invoke(new Action(() => {
                        this.IsShowProgress = false;
                        if (mask != null) {
                            mask.Visibility = Visibility.Collapsed;
                        }
                        //验证成功刷新页面
                        PageNavigator.Instance.toMainPageFromVIP();
                    }));
                });

            }, (o) => { return true; });

            this.OnSubmitInputCommand.IsActive = true;
        }
        #endregion

        #region func
        /// <summary>
        /// 显示报错弹框
        /// </summary>
        /// <param name="msg"></param>
        private void ShowErrMsg(string msg)
        {
            // The calls above already run inside a dispatcher callback. Dispatcher.Invoke from the
            // UI thread runs the action directly rather than queueing it.
            App.Current.Dispatcher.Invoke(new Action(() => {
                MessageBoxDlg.MessageBoxDialog messageBoxDialog = null;
                Action okAction = () => {
                    this.AuthCode = "";
                };
                // A null, empty or whitespace-only message falls back to "读取验证码失败". Pressing OK
                // empties AuthCode so a new code can be typed.
                MessageBoxDlg.MessageBoxDialog.showPromptSingleDialog(out messageBoxDialog, view, "提示", ((msg == null || msg.Trim() == "") ? "读取验证码失败" : msg), "确定", okAction);
            }));
        }
        #endregion

    }
}
