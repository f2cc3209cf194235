/*
 * Extends the bill list row with display fields, the bill and refund data it carries and a QR-code
 * validity check, and gives detail context menu items their name and function type. OutParkingId
 * and PlateNo are read-only views of billItemNo and items. IsValidBarCode calls the service every
 * time it is used.
 */
using System;
using System.Linq;
using BEA01.Iservices;
using BEA01.Models.QueryBillOrder;

namespace BEA01.ViewModels.QueryBillOrder
{
    /// <summary>
    /// 账单列表的一行 (收银记录), 账单明细翻单时读的名字
    /// </summary>
    public partial class BillItemViewMode
    {
        public BillItemViewMode()
        {
        }

        public string color { get; set; }
        public int fontSize { get; set; }

        /// <summary>
        /// 单号 (账单明细按它查询)
        /// </summary>
        public string billItemNo { get; set; }
        public string subOrder { get; set; }
        public string items { get; set; }
        public double money { get; set; }
        public int printRow { get; set; }
        public string staffMName { get; set; }
        public string code { get; set; }
        public string ext { get; set; }
        public string time { get; set; }

        public string OutParkingId => this.billItemNo;
        public string PlateNo => this.items;
        /// <summary>
        /// New rows default to Normal status, paid, font 1 and a visible refund button.
        /// </summary>
        public Enums.OrderStatus Status { get; set; } = Enums.OrderStatus.Normal;
        public Enums.OrderType_BN_PAAS OrderType { get; set; }

        /// <summary>
        /// 已结的账单
        /// </summary>
        public bool Paid { get; set; } = true;

        // 线上支付的退款按钮
        public bool payAlipayFree { get; set; }
        public bool payWeixinFree { get; set; }
        public int FontId { get; set; } = 1;
        /// <summary>
        /// Held as the text "Visible" rather than as a Visibility value.
        /// </summary>
        public string IsShowRefund { get; set; } = "Visible";

        /// <summary>
        /// 账单的二维码 (RePrintQrCode) 尚未过期
        /// </summary>
        public bool IsValidBarCode()
        {
            // Each call makes a service request with the bill number.
            var codes = new Iservices.BEA01Service.BEA01Service().RePrintQrCode(new { orderNo = this.billItemNo });
            // True if at least one code has a parseable expiry later than the current local time;
            // unparseable dates, a null reply or an empty list all give false.
            return codes != null && codes.Any(c => DateTime.TryParse(c.expirationDate, out DateTime end) && end > DateTime.Now);
        }
    }

    /// <summary>
    /// 明细项作为右键菜单的功能
    /// </summary>
    public partial class ItemViewModel
    {
        public string FuncName { get; set; }
        public int FuncType { get; set; }
        public string FuncIcon { get; set; }
    }

    public partial class MouseRightClickViewModel
    {
        /// <summary>
        /// 明细项 model 的右键菜单项
        /// </summary>
        public MouseRightClickViewModel(QueryBillDetailViewModel viewModel, MouseRightMenuItem item, OrderItemModel model)
        {
            this.FuncName = item.Name;
            // The enum is stored as its int value, e.g. Alter becomes 1.
            this.FuncType = (int)item.Type;
            // The command can always execute.
            this.OnClickRightMouseMenuCommand = new BN_Base.Commands.DelegateCommand(this.RightMouseMenuClick, o => true);
        }
    }
}
