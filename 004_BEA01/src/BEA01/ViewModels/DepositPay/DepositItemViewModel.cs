/*
 * A view model for one row of a deposit list: it holds the deposit model, a check flag and a
 * Refund command. The command is enabled once, in the constructor, from the ticket status. A
 * refund of a stored-value account first queries RequestCRM, then either prefills an InputCardNo
 * control or shows an error window and stops. A refund of an e-coupon first asks RequestUBIS
 * whether the bill can be cancelled and stops on any failure. When the checks pass, the parent's
 * paymethodVM opens its message window, and the parent's InitData reloads the list when that
 * dialog closes.
 */
using System;
using System.Collections.Generic;
using BN_Base.ViewModels;
using BN_Base.Commands;
using BN_Base;
using MaterialDesignThemes.Wpf;
using MessageBoxDlg;
using BEA01.Common;
using BEA01.Models.DepositPay;
using BEA01.Views;
using System.Dynamic;
using System.Windows;
using BCA01.Views;
using Newtonsoft.Json;
using System.Windows.Interop;

namespace BEA01.ViewModels.DepositPay
{
    public class DepositItemViewModel : BaseViewModel
    {
        #region DepositModel
        /// <summary>
        /// The deposit this row shows; the constructor reads its ticketStatus, and the refund reads
        /// depositType, cardNo, billCode and transferCode.
        /// </summary>
        private DepositModel _model;
        public DepositModel model
        {
            get { return _model; }
            set { SetValue(ref _model, value); }
        }
        #endregion
        #region IsChecked
        private Boolean _isChecked = false;
        public Boolean IsChecked
        {
            get { return _isChecked; }
            set
            {
                SetValue(ref _isChecked, value);
            }
        }
        #endregion

        /// <summary>
        /// model is assigned before the enable check because that check reads model.ticketStatus;
        /// viewModel is the parent list, whose paymethodVM.view owns every dialog opened here.
        /// </summary>
        public DepositItemViewModel(DepositPayViewModel viewModel, BEA01.Models.DepositPay.DepositModel model)
        {
            this.model = model;
            this.viewModel = viewModel;
            this.IsChecked = false;
            this.OnClickRefundCommand = new DelegateCommand(this.OnClickRefund);

            // Refund is disabled only when the status is exactly "已使用"; any other value enables
            // it, and the flag is not recomputed if model is later replaced.
            if (this.model.ticketStatus.Equals("已使用"))
                this.OnClickRefundCommand.IsEnable = false;
            else
                this.OnClickRefundCommand.IsEnable = true;
        }

        /// <summary>
        /// 项目vm
        /// </summary>
        private DepositPayViewModel _viewModel;
        public DepositPayViewModel viewModel
        {
            get { return _viewModel; }
            set { SetValue(ref _viewModel, value); }
        }

        /// <summary>
        /// onclick
        /// </summary>
        #region OnClickRefund
        private DelegateCommand _onClickRefundCommand;
        public DelegateCommand OnClickRefundCommand
        {
            get { return _onClickRefundCommand; }
            set { SetValue(ref _onClickRefundCommand, value); }
        }
        #endregion
        #region 退款按钮
        /// <summary>
        /// 退款
        /// </summary>
        public async void OnClickRefund(object obj)
        {
            // Collects the "control" and "title" entries handed to gotoMsgWindow; only the
            // successful account branches fill it, so e-coupon and other deposit types pass it on
            // empty.
            Dictionary<string, dynamic> mDialogOwnerVM = new Dictionary<string, dynamic>();

            //退储值卡
            if (this.model.depositType == DepositType.Account)
            {
                // Device and shop codes come from the config keys book_start_poscode and
                // book_start_shopcode; the card number is the deposit's own.
                var data = new DebitActPresentMessageModel() { DevCode = ConfigParam.GetValue("book_start_poscode"), ShopCode = ConfigParam.GetValue("book_start_shopcode"), CrdNo = this.model.cardNo };
                var a = new
                {
                    Account = data,
                    Option = "request/debitActPresentQuery"
                };
                // The anonymous object serializes to an object with an Account payload and the
                // Option "request/debitActPresentQuery".
                string s1 = JSONHelper.SerializeObject(a);
                // The reply is read as a dynamic object through its "code", "message" and "data"
                // keys.
                var result = await MemberCtrl.MemberCtrl_.RequestCRM.requestAsync(s1);

                //没有仅提供了储值卡号没有提供手机号卡的，但是有流程有权限执行的退款
                if (result != null && result["code"] == "30002")
                {
                    // Code "30002" still opens the card refund input, prefilled with the card
                    // number but with no amount.
                    InputCardNo inputCardNo = new InputCardNo();
                    inputCardNo.viewModel.control.CrdNoTxt.Text = this.model.cardNo;//储值卡页面入口
                    mDialogOwnerVM.Add("control", inputCardNo.viewModel.control);
                    mDialogOwnerVM.Add("title", "会员卡退款");
                }
                else if (result != null && result["code"] != "0")
                {
                    // Any other non-"0" code logs the server message under the 存储卡退款失败 sub-type,
                    // shows it modally and returns before gotoMsgWindow.
                    PayloadInfoModel payloadInfoModel = new PayloadInfoModel();
                    payloadInfoModel.subType = (int)MidWareErrorlCode.存储卡退款失败;
                    payloadInfoModel.message = result["message"];
                    BEA01.Tools.Log.WriteLog(JSONHelper.SerializeObject(payloadInfoModel));
                    WindowConfirmMessageVM vm = new WindowConfirmMessageVM("提示：", Convert.ToString(result["message"]), MessageDialogButtonsEnum.Info);
                    WindowConfirmMessageView w = new WindowConfirmMessageView(vm);
                    w.Topmost = true;
                    // Owning the window that hosts the parent's view keeps the notice above it;
                    // ShowDialog blocks until the operator closes it.
                    w.Owner = System.Windows.Window.GetWindow(this.viewModel.paymethodVM.view);
                    w.ShowDialog();
                    return;
                }
                else if (result != null && result["code"] == "0")
                {
                    InputCardNo inputCardNo = new InputCardNo();
                    inputCardNo.viewModel.control.CrdNoTxt.Text = this.model.cardNo;//储值卡页面入口
                    // Code "0" also prefills the amount from data.amount, so a reply amount of
                    // "120.50" becomes 120.50m.
                    inputCardNo.viewModel.control.TxnAmt.Value = (Convert.ToDecimal(result["data"]["amount"]));
                    mDialogOwnerVM.Add("control", inputCardNo.viewModel.control);
                    mDialogOwnerVM.Add("title", "会员卡退款");
                }
                else
                {
                    // Reached when the reply is null.
                    BEA01.Tools.Log.WriteLog("退款失败！");
                    WindowConfirmMessageVM vm = new WindowConfirmMessageVM("提示：", "退款失败！", MessageDialogButtonsEnum.Info);
                    WindowConfirmMessageView w = new WindowConfirmMessageView(vm);
                    w.Topmost = true;
                    w.Owner = System.Windows.Window.GetWindow(this.viewModel.paymethodVM.view);
                    w.ShowDialog();
                    return;
                }
            }

            //退优惠券
            if (this.model.depositType == DepositType.ECoupon)
            {
                CheckErrorCode err = new CheckErrorCode();//公众订单退款接口返回结果
                // orderTime is the current local time as 14 digits in the yyyyMMddHHmmss format;
                // the receipt and transfer codes identify the bill being cancelled.
                PayCancelData motionData_2 = new PayCancelData()
                {
                    devCode = ConfigParam.GetValue("book_start_poscode"),
                    orderTime = DateTime.Now.ToString("yyyyMMddHHmmss"),
                    receiptsCode = this.model.billCode,
                    shopCode = ConfigParam.GetValue("book_start_shopcode"),
                    transferCode = this.model.transferCode,
                    billCloseMark = "0"
                };
                try
                {
                    err = await MemberCtrl.MemberCtrl_.RequestUBIS.getIsBillCheckedAsync(motionData_2);
                }
                catch
                {
                    // A thrown call is handled like a rejection: log, modal notice, return.
                    BEA01.Tools.Log.WriteLog("退款失败！");
                    WindowConfirmMessageVM vm = new WindowConfirmMessageVM("提示：", "退款失败！", MessageDialogButtonsEnum.Info);
                    WindowConfirmMessageView w = new WindowConfirmMessageView(vm);
                    w.Topmost = true;
                    w.Owner = System.Windows.Window.GetWindow(this.viewModel.paymethodVM.view);
                    w.ShowDialog();
                    return;
                }

                // Any code other than "0" stops the refund here.
                if (err.code != "0")
                {
                    BEA01.Tools.Log.WriteLog("退款失败！");
                    WindowConfirmMessageVM vm = new WindowConfirmMessageVM("提示：", "退款失败！", MessageDialogButtonsEnum.Info);
                    WindowConfirmMessageView w = new WindowConfirmMessageView(vm);
                    w.Topmost = true;
                    w.Owner = System.Windows.Window.GetWindow(this.viewModel.paymethodVM.view);
                    w.ShowDialog();
                    return;
                }
            }
            // Reloading the parent on close makes the list show the post-refund status.
            var mDialogClosingEventHandle = new DialogClosingEventHandler((sender, args) => viewModel.InitData());
            viewModel.paymethodVM.gotoMsgWindow(Window.GetWindow(this.viewModel.paymethodVM.view), mDialogOwnerVM, mDialogClosingEventHandle);
        }
        #endregion

    }
}
