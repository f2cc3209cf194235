/*
 * Supplies members that the bill detail workflow uses: commands to reload or close, style strings,
 * a projection of the found bills and online payments, a loading-overlay wrapper for async and
 * sync actions, a printer check and reprint calls to the service. DetailConvert maps detail rows
 * to row view models. For online payment rows, it also stamps the payment with the currently
 * selected bill's code, number and ext.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using BEA01.Iservices;
using BEA01.Models.QueryBillOrder;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Utils.Helpers;
using BN_Utils.Services;

namespace BEA01.ViewModels.QueryBillOrder
{
    /// <summary>
    /// 账单明细: 重打 (ReprintOrder, RePrintQrCode), 作废 (CancelBill), 线上支付退款 (RefundOnlinePayment) 与翻单用到的成员
    /// </summary>
    public partial class QueryBillDetailViewModel
    {
        private object _mainViewModel;

        public DelegateCommand UpdateParkingInfoCommand { get; set; }
        public DelegateCommand CloseWindowCommand { get; set; }

        /// <summary>
        /// 重新读取账单 (参数为单号, 无时为当前的单)
        /// </summary>
        public DelegateCommand QueryCahierHisCommand => new DelegateCommand(o => this.GetOrderDetail(o as string ?? this.BillNo));

        public string BorderBrush { get; set; }
        public string BorderThickness { get; set; }
        public string SmallFontSize { get; set; }
        public string MediumFontSize { get; set; }
        public string TitleFontSize { get; set; }
        public string LargeFontSizeForPostiveNumber { get; set; }
        public string LargeFontSizeForNegativeNumber { get; set; }

        /// <summary>
        /// 查询到的账单与当前账单的线上支付
        /// </summary>
        public QueryBillDetailModel model => new QueryBillDetailModel { SourceBillOrder = this.BillList, SourceOnLinePayList = this.SourceOnlinePay.Select(p => p.model).ToList() };

        /// <summary>
        /// Both properties are null while OrderInfo is null.
        /// </summary>
        public string BillNo => this.OrderInfo?.orderno;
        public string WorkNo => this.OrderInfo?.operatorCode;

        private Dispatcher Dispatcher => BN_Utils.Utils.DispatcherHelper.UIDispatcher;
        private Window CurrentFrame => this.View;
        private Window Win => this.View;
        /// <summary>
        /// A new converter is made on each access; it holds only this view model.
        /// </summary>
        private DetailConvert ConvertHelper => new DetailConvert(this);

        private void CloseWindow(object obj)
        {
            this.View.Close();
        }

        /// <summary>
        /// The overlay is shown before the action and closed in finally, so a throwing action still
        /// removes it. msg is passed to the action as its argument.
        /// </summary>
        private async Task ShowProcessDlg(string msg, Func<object, Task> action)
        {
            UIHelper.ShowLoading();
            try
            {
                await action(msg);
            }
            finally
            {
                UIHelper.CloseLoading();
            }
        }

        /// <summary>
        /// Wraps a synchronous action as an already completed task, so the action runs on the
        /// calling thread.
        /// </summary>
        private Task ShowProcessDlg(string msg, Action<object> action)
        {
            return this.ShowProcessDlg(msg, o =>
            {
                action(o);
                return Task.FromResult(0);
            });
        }

        private void ShowMessageBox(string msg)
        {
            this.ShowErrMsg(msg);
        }

        /// <summary>
        /// 有默认打印机
        /// </summary>
        private bool CheckPrintStatus(string printer)
        {
            // Success is decided by the print service's initialization; on failure the user sees
            // an error and false is returned.
            if (new BN_PrintService.BN_PrintHttpService().初始化打印机流程())
            {
                return true;
            }
            this.ShowErrMsg("没有可用的打印机");
            return false;
        }

        /// <summary>
        /// 重打该单的小票与二维码
        /// </summary>
        private void PostPrintRequest(OrderInfoDetail order, string template, ReceiptType type, bool reprint)
        {
            try
            {
                // The reprint is requested from the service by order number; a BnException is
                // shown instead of being thrown.
                this.bea01Service.ReprintReceipt(order.orderno);
            }
            catch (BnException ex)
            {
                this.ShowErrMsg(ex.Message);
            }
        }

        /// <summary>
        /// 已开发票 (本系统不开发票)
        /// </summary>
        private Task<bool> IsInvoiced(string orderId)
        {
            return Task.FromResult(false);
        }
    }

    /// <summary>
    /// 账单明细行 => 明细的显示
    /// </summary>
    public class DetailConvert
    {
        private readonly QueryBillDetailViewModel owner;

        public DetailConvert(QueryBillDetailViewModel owner)
        {
            this.owner = owner;
        }

        public OrderInfoDetail Orderres2OrderInfoDetail(OrderInfoDetail info)
        {
            // Returns the same instance unchanged.
            return info;
        }

        public ItemViewModel OrderDtlRes2ItemView(OrderDetailRow row)
        {
            // The cast throws InvalidCastException when the row's Item is not an OrderItemModel.
            return new ItemViewModel(this.owner, (OrderItemModel)row.Item);
        }

        public CouponModel OrderDtlRes2CouponModel(OrderDetailRow row)
        {
            return (CouponModel)row.Item;
        }

        /// <summary>
        /// 线上支付属于当前的账单行
        /// </summary>
        public OnLinePayViewModel OrderDtlRes2OnLinePayModel(OrderDetailRow row)
        {
            var pay = (OnLinePayModel)row.Item;
            // A null BillList or a SelectIndex outside 0..Count-1 leaves bill null. For example,
            // SelectIndex 2 with two bills gives null.
            BillItemViewMode bill = this.owner.BillList != null && this.owner.SelectIndex >= 0 && this.owner.SelectIndex < this.owner.BillList.Count ? this.owner.BillList[this.owner.SelectIndex] : null;
            if (bill != null)
            {
                // The payment model is changed in place, so the selected bill's code, number and
                // ext stay on it after the view model is built.
                pay.code = bill.code;
                pay.subOrder = bill.billItemNo;
                pay.taxNo = bill.ext;
            }
            return new OnLinePayViewModel(this.owner, pay);
        }
    }
}
