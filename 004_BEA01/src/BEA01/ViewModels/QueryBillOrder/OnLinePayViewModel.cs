/*
 * Backs one online payment row shown inside a bill detail, keeping the payment model and the
 * parent QueryBillDetailViewModel, whose state it reads and changes. ForeColor and IsShowRefund
 * are read-only values worked out from the model, and IsShowRefund looks up the matching row in
 * the parent's SourceBillOrder. The refund command asks for confirmation and then calls the
 * parent's service with the payment logId and the parent's BillNo and WorkNo. On success it
 * removes the payment from the parent's SourceOnLinePayList and reruns the parent's
 * QueryCahierHisCommand for the same bill.
 */
using BEA01.Iservices;
using BEA01.Models.QueryBillOrder;
using BN_Base.Commands;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BEA01.ViewModels.QueryBillOrder
{
    public class OnLinePayViewModel : BN_Base.ViewModels.BaseViewModel
    {
        private OnLinePayModel mOnLinePayModel;
        /// <summary>
        /// 在线支付的model
        /// </summary>
        public OnLinePayModel model  { get { return this.mOnLinePayModel; } set { this.mOnLinePayModel = value; this.SetValue("model"); } }

        /// <summary>
        /// 支付状态显示的颜色
        /// </summary>
        public string ForeColor { get { return this.model.IsPay ? "Blue" : "Red"; } }

        /// <summary>
        /// 是否显示退款按钮
        /// </summary>
        public string IsShowRefund
        {
            // Returns WPF visibility names as text. With no parent, no parent model or an empty
            // SourceBillOrder, the button stays hidden.
            get
            {
                //如果是微信、支付宝、云闪付不是免银行卡费用的，那么显示否则显示是。
                //微信和支付宝也加上了判断[图形化！=银行卡]那么显示是
                if (this.ViewModel == null || this.ViewModel.model == null || this.ViewModel.model.SourceBillOrder == null || this.ViewModel.model.SourceBillOrder.Count == 0)
                    return "Hidden";

                // The bill row must match on three keys: code, billItemNo against this payment's
                // subOrder, and ext against its taxNo. No match hides the button.
                var bill = this.ViewModel.model.SourceBillOrder.ToList().Find(x => x.code == this.model.code && x.billItemNo == this.model.subOrder && x.ext == this.model.taxNo);
                if (bill == null)
                    return "Hidden";

                var pay = this.model.payMethodCode.ToUpper();
                // Codes 39/ZFB and 40/WXZF are handled apart. The button is hidden when the row's
                // matching free flag is set, and otherwise shown only when FontId is 1. Any other
                // code uses the row's own IsShowRefund text.
                if (pay == "39" || pay == "ZFB")
                    return bill.payAlipayFree ? "Hidden" : (bill.FontId == 1 ? "Visible" : "Hidden");
                if (pay == "40" || pay == "WXZF")
                    return bill.payWeixinFree ? "Hidden" : (bill.FontId == 1 ? "Visible" : "Hidden");
                return bill.IsShowRefund;

            }
        }

        private QueryBillDetailViewModel mViewModel;
        private QueryBillDetailViewModel ViewModel { get { return this.mViewModel; } set { this.mViewModel = value; this.SetValue("ViewModel"); } }

        private DelegateCommand mOnClickRefundMoneyCommand;
        public DelegateCommand OnClickRefundMoneyCommand { get { return this.mOnClickRefundMoneyCommand; } set { this.mOnClickRefundMoneyCommand = value; this.SetValue("OnClickRefundMoneyCommand"); } }
        public OnLinePayViewModel(QueryBillDetailViewModel viewModel, OnLinePayModel model)
        {
            this.ViewModel = viewModel;
            this.model = model;

            this.OnClickRefundMoneyCommand = new DelegateCommand(async d =>
            {
                if (this.model == null)
                    return;
                var result = await MessageBoxDlg.MessageBoxDlg.ShowMsg("退款确认", $"您确定要退款金额:{this.model.money}");
                if (result == false)
                    return;
                var refundModel = await this.ViewModel.bea01Service.RefundMoney(this.model.logId, this.ViewModel.BillNo, this.ViewModel.WorkNo);
                if (false == refundModel.IsExcuteSuccess)
                {
                    MessageBoxDlg.MessageBoxDlg.ShowMsg("提示", "退款失败！" + refundModel.ErrorMessage);
                    return;
                }

                // The row is matched by logId. A missing row is ignored, and the history query
                // still runs.
                var row = this.ViewModel.model.SourceOnLinePayList.Find(p => p.logId == this.model.logId);
                if (row != null)
                    this.ViewModel.model.SourceOnLinePayList.Remove(row);

                this.ViewModel.QueryCahierHisCommand.Execute(this.ViewModel.BillNo);
            });
        }

    }
}
