/*
 * Drives a single-item discount dialog. The constructor binds three commands to private handlers:
 * two step DiscNum down or up, and the third turns the selected order item into a discount record.
 * On submit, the discount is computed from the item amount, Ssje, DiscountCode and DiscNum, then
 * checked against the item amount. A valid discount is appended to the item's discount list,
 * handed back through the view's res, and the view is closed. Any failure goes through ShowErrMsg,
 * which also resets loading state and the progress dialog.
 */
using BEA01.Iservices;
using BEA01.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using MessageBoxDlg.Dlg;

namespace BEA01.ViewModels.SingleItemDisc
{
    public partial class SingleItemDiscViewModel : BaseViewModel
    {
        #region Models

        /// <summary>
        /// 外部传入的订单详情model
        /// </summary>
        public dynamic orderItemModel { get; set; }

        /// <summary>
        /// 是否能改折扣金额
        /// </summary>
        public bool IsDiscountEnabled { get; set; } = true;
        /// <summary>
        /// 是否能改折数
        /// </summary>
        public bool IsQuantityEditable { get; set; } = true;
        /// <summary>
        /// 是否能改折后总额
        /// </summary>
        public bool IsOrderEditable { get; set; } = true;
        /// <summary>
        /// 折扣单号（为接口设置预留）
        /// </summary>
        public string DiscountTypeName { get; set; }
        /// <summary>
        /// 单品折扣折让率（为接口设置预留）
        /// </summary>
        public string DiscountCode { get; set; }
        /// <summary>
        /// 折后实收金额（为接口设置预留）
        /// </summary>
        public string Ssje { get; set; }

        /// <summary>
        /// 正价金额（已支付金额）
        /// </summary>
        public double TotalMoney
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// 单品折扣折让率（控制页面显示）
        /// </summary>
        public double DiscNum { get; set; }
        #endregion // Models

        #region Views


        /// <summary>
        /// 单品折扣View
        /// </summary>
        public SingleItemDiscView discView { get; set; }
        
        #endregion // Views
        #region Iservices


        /// <summary>
        /// 本模块接口服务
        /// </summary>
        private IBEA01Service bea01Service { get; set; }
        #endregion // Iservices

        #region 公共属性


        public bool IsShowProgress { get; set; } = true;
        /// <summary>
        /// The dialog handle that ShowErrMsg passes to CloseProgressDialog before it shows a
        /// message.
        /// </summary>
        public dynamic ProgressDialog { get; set; }
        #endregion // 公共属性

        #region 公共命令


        /// <summary>
        /// 数量减
        /// </summary>
        public DelegateCommand OnClickSubCommand { get; set; }
        /// <summary>
        /// 数量加
        /// </summary>
        public DelegateCommand OnClickPlusCommand { get; set; }
        /// <summary>
        /// 提交修改
        /// </summary>
        public DelegateCommand OnClickSubmitCommand { get; set; }
        #endregion // 公共命令

        #region 构造函数


        /// <summary>
        /// The commands are created before SingleItemDisc runs, so they exist by the time the
        /// constructor returns.
        /// </summary>
        public SingleItemDiscViewModel(SingleItemDiscView discView)
        {
            this.discView = discView;
            this.OnClickSubCommand = new DelegateCommand(OnClickSub);
            this.OnClickPlusCommand = new DelegateCommand(OnClickPlus);
            this.OnClickSubmitCommand = new DelegateCommand(OnClickSubmit);
            this.SingleItemDisc();
        }
        #endregion // 构造函数

        #region 公共方法

        /// <summary>
        /// DiscNum only drops while it is positive, so 1 becomes 0 and 0 stays 0.
        /// </summary>
        private void OnClickSub(dynamic d)
        {
            if (DiscNum > 0)
            {
                DiscNum--;
            }
        }

        /// <summary>
        /// There is no upper bound here; an excessive value is caught at submit when the computed
        /// discount exceeds the item amount.
        /// </summary>
        private void OnClickPlus(dynamic d)
        {
            DiscNum++;
        }

        private void OnClickSubmit(dynamic d)
        {
            // The as-cast yields null when orderItemModel is null or of another type, and both
            // cases show the error.
            var item = orderItemModel as BillOperator.ItemDetailViewModel;
            if (item == null)
            {
                ShowErrMsg("请先选择项目");
                return;
            }
            double disc = SingleItemDiscRule.Discount(item.orderItemModel.amount, Ssje, DiscountCode, DiscNum);
            // The discount must lie in (0, amount]; for example, with amount 100 a result of 120
            // or 0 is rejected and nothing is recorded.
            if (disc <= 0 || disc > item.orderItemModel.amount)
            {
                ShowErrMsg("优惠金额须大于 0 且不大于项目金额");
                return;
            }
            // The record keeps the item's full amount, and both discAmt and discAmount receive the
            // same computed discount.
            var discModel = new Models.BillOperatorModel.DiscModel
            {
                discType = 1,
                discName = "单项优惠",
                postion = 0,
                orderId = item.orderItemModel.orderId,
                itemId = item.orderItemModel.itemId,
                itemName = item.orderItemModel.itemName,
                cardNo = item.orderItemModel.cardNo,
                cardId = item.orderItemModel.cardId,
                amount = item.orderItemModel.amount,
                discAmt = disc,
                discAmount = disc
            };
            // If the item has no viewModel or SourceDisc, nothing is added to the list, but the
            // record is still returned through res.
            item.viewModel?.SourceDisc?.Add(new BillOperator.DiscViewModel(discModel));
            // res is set before Close so the caller can read the created discount once the dialog
            // has closed.
            discView.res = discModel;
            discView.Close();
        }

        public void SingleItemDisc()
        {
        }

        #endregion // 公共方法

        #region 私有方法


        private void ShowErrMsg(string msg)
        {
            // The loading flag and progress dialog are cleared first, so the message is shown
            // without a pending progress indicator.
            IsLoading = false;
            MessageBoxDlg.Dlg.Dialog.CloseProgressDialog(ProgressDialog);
            Dialog.MessageBoxPageAsync(this, msg);
        }
        #endregion // 私有方法
    }
}
