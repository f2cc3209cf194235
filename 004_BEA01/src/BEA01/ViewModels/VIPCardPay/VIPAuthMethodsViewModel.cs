/*
 * Offers the ways a member card can be re-authenticated and runs the chosen one. The constructor
 * lists a single SMS-code entry. Each AuthMethods item keeps a reference back to this view model,
 * and its click command dispatches on AuthName to SendSms. SendSms shows the MaskCard overlay,
 * then calls authCard on a background task with an empty code and flag "0". On success it fills
 * the shared VIPMemberInfoViewModel before SubmitCardAuthSuccess uses isNoCard to choose the next
 * step. On failure it hides the overlay and shows a prompt with the service's message.
 */
using BCA01;
using BEA01.Dto;
using BEA01.Iservices;
using BEA01.ViewModels.CreditReturn;
using BN_Base.Commands;
using BN_Base.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace BEA01.ViewModels.VIPCardPay
{
    /// <summary>
    /// 会员卡重新鉴权 viewmodel
    /// </summary>
    public class VIPAuthMethodsViewModel : BaseViewModel
    {
        #region memb
        /// <summary>
        /// 支持的鉴权类型
        /// </summary>
        private ObservableCollection<AuthMethods> _authMethods;
        /// <summary>
        /// 没用
        /// </summary>
        private bool _isShowProgress = false;

        /// <summary>
        /// 标记是无卡读取
        /// </summary>
        private bool _isNoCard;
        /// <summary>
        /// 没用
        /// </summary>
        private object _progressDialog = null;

        private Iservices.IBEA01Service _bea01Service;
        private Views.VIPAuthMethodsView _view;
        #endregion

        #region prop
        /// <summary>
        /// 鉴权类型
        /// </summary>
        public ObservableCollection<AuthMethods> SourceAuthMethods { get { return _authMethods; } set { this._authMethods = value; } }

        /// <summary>
        /// 没用
        /// </summary>
        public bool IsShowProgress { get { return _isShowProgress; } set { _isShowProgress = value; } }

        /// <summary>
        /// 区别无卡mixpay还是有卡mixpay流程
        /// </summary>
        public bool isNoCard { get { return this._isNoCard; } set { this._isNoCard = value; } }
        /// <summary>
        /// 没用
        /// </summary>
        public object ProgressDialog { get { return _progressDialog; } set { _progressDialog = value; } }

        public Iservices.IBEA01Service bea01Service
        {
            // As on the code-input page, every read builds a fresh BEA01Service and overwrites the
            // field.
            get { return this._bea01Service = new BEA01.Iservices.BEA01Service.BEA01Service(); }
            set { this._bea01Service = value; }
        }

        public Views.VIPAuthMethodsView view
        {
            get { return this._view; }
            set { this._view = value; }
        }
        #endregion

        /// <summary>
        /// 构造函数 生成列表
        /// </summary>
        public VIPAuthMethodsViewModel(Views.VIPAuthMethodsView view, bool isNoReadCard)
        {
            this.view = view; 
            // Kept only to choose, in SubmitCardAuthSuccess, between raising the view's event and
            // opening the card list page.
            this.isNoCard = isNoReadCard;
            this._authMethods = new ObservableCollection<AuthMethods>();

            List<AuthMethods> lstAuth = new List<AuthMethods>();

            // This AuthName must match the case label in the AuthMethods click command exactly;
            // any other name makes the item's click do nothing.
            lstAuth.Add(new AuthMethods(this) { AuthName = "短信验证码", Icon = "" });

            // Items are copied one by one into the ObservableCollection created above, which
            // SourceAuthMethods exposes.
            foreach (var item in lstAuth) {
                this._authMethods.Add(item);
            }
        }

        /// <summary>
        /// 发送验证码短信
        /// </summary>
        /// <returns></returns>
        public bool SendSms()
        {
            // If the main window has no element named MaskCard, every overlay step below is
            // skipped.
            var mask = Application.Current.MainWindow.FindName("MaskCard") as Grid;
            if (mask != null) {
                mask.Visibility = Visibility.Visible;
            }
            this.IsShowProgress = true;
            // The task is not awaited. SendSms returns true as soon as the work is queued, before
            // the service answers, so the result says nothing about whether authentication
            // succeeded.
            Task.Run(() => {
                // Sends an empty authcode with flag "0" for the card held by
                // VIPCardPayViewModel.instance. Unlike the code-input page, it passes no
                // return_coupon_info.
                var rtn = this.bea01Service.authCard(new authCardRequest() { cdno = VIPCardPayViewModel.instance.CardId, authcode = "",flag="0" });
                // Any RetCode other than "00000" counts as failure: the overlay is hidden on the
                // UI thread and the service's ErrMsg is shown.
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

                // The same points row as on the code-input page is put at index 0, with count "0"
                // and the response's member id, so it comes first in the coupon list.
                rtn.Response.coupon_info.Insert(0, new CouponInfo() { memid = rtn.Response.memid, mcount = "0", itype = "积分", gename = "当前积分" });
                
                VIPMemberInfoViewModel.getInstance().CouponInfo = rtn.Response.coupon_info;//刷新显示
                // Here RawAuthData takes the service's rawData as returned. The code-input page
                // instead stores its own JSON of Response, which includes the prepended row.
                VIPMemberInfoViewModel.getInstance().RawAuthData = rtn.rawData;
                
                // The success step runs on the UI thread because it touches the overlay and may
                // raise a view event or navigate.
                App.Current.Dispatcher.Invoke(new Action(() => {
                    this.IsShowProgress = false;
                    if (mask != null) {
                        mask.Visibility = Visibility.Collapsed;
                    }
                    //成功验证
                    SubmitCardAuthSuccess();

                }));
            });

            return true;
        }
        /// <summary>
        /// 点击会员卡按钮回调
        /// </summary>
        private void SubmitCardAuthSuccess()
        {
            // With isNoCard set, only the view's card-auth event is raised and no page navigation
            // happens here. Otherwise the card list page opens directly.
            if (this.isNoCard) {
                //菜谱消费流程，表示是从会员卡支付进入鉴权页的
                this.view.OnCardAuthClickedEvent(new EventArgs());
                return;
            }
            PageNavigator.Instance.toCardListPage();
        }

        #region func
        /// <summary>
        /// 显示报错弹框
        /// </summary>
        /// <param name="msg"></param>
        public void ShowErrMsg(string msg)
        {
            App.Current.Dispatcher.Invoke(new Action(() => {
                MessageBoxDlg.MessageBoxDialog messageBoxDialog = null;
                Action okAction = () =>
                {

                };
                // A null or blank message falls back to "读取验证码失败", as on the code-input page. Here
                // the OK action is empty, so closing the prompt changes no state.
                MessageBoxDlg.MessageBoxDialog.showPromptSingleDialog(out messageBoxDialog, view, "提示", ((msg == null || msg.Trim() == "") ? "读取验证码失败" : msg), "确定", okAction);
            }));
        }
        #endregion
    }

    /// <summary>
    /// 当前支持的鉴权类型
    /// </summary>
    public class AuthMethods : BaseViewModel
    {
        public AuthMethods(VIPAuthMethodsViewModel viewModel)
        {
            this.viewModel = viewModel;
            // The click handler picks its action from AuthName at click time. Only "短信验证码" has an
            // action, and SendSms's return value is ignored.
            this.OnClickAuthCommand = new DelegateCommand((o) =>
            {
                switch (this.AuthName)
                {
                    case "短信验证码": { this.viewModel.SendSms(); break; }
                    default:break;
                }

            }, (o) => { return true; });

            // The command's can-execute predicate above always returns true.
            this.OnClickAuthCommand.IsActive = true;
        }

        #region memb
        private string _authName; //鉴权方式名称
        private string _icon; //图标名称
        private string _authCode; //鉴权方式编码
        private DelegateCommand _onClickAuthCommand;

        private VIPAuthMethodsViewModel _viewModel;
        #endregion

        #region prop
        /// <summary>
        /// 鉴权方式名称
        /// </summary>
        public string AuthName { get { return _authName; } set { _authName = value; } }
        /// <summary>
        /// 图标名称
        /// </summary>
        public string Icon { get { return _icon; } set { _icon = value; } }
        /// <summary>
        /// 鉴权方式编码
        /// </summary>
        public string AuthCode { get { return _authCode; } set { _authCode = value; } }

        /// <summary>
        /// 鉴权点击事件
        /// </summary>
        public DelegateCommand OnClickAuthCommand { get { return _onClickAuthCommand; } set { _onClickAuthCommand = value; } }

        /// <summary>
        /// Set by the constructor; the click command uses it to reach SendSms on the owning view
        /// model.
        /// </summary>
        public VIPAuthMethodsViewModel viewModel { get { return _viewModel; } set { _viewModel = value; } }
        #endregion

    }

}
