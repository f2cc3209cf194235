/*
 * Extends three bill-query models and one response DTO with alias members, so code that reads
 * bills by other names reaches the same underlying fields. Read-only aliases carry JsonIgnore, so
 * only the real field is serialized. The read-write aliases on OrderItemModel forward both get and
 * set. OrderDetailListRes flattens its item, coupon and online-payment lists into one list of
 * OrderDetailRow, tagging each row with its kind. The remaining plain properties add bill-line,
 * refund-state, print and report fields that serialize normally.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace BEA01.Models.QueryBillOrder
{
    /// <summary>
    /// 账单查询与明细读线上支付时用的名字 => 本模型的字段; 所属账单行与退款状态
    /// </summary>
    public partial class OnLinePayModel
    {
        /// <summary>
        /// Each alias is computed on every read from the field it mirrors and has no setter, so
        /// changing the alias means changing that field.
        /// </summary>
        [JsonIgnore] public string logId => this.id;
        [JsonIgnore] public double money => this.amount;
        /// <summary>
        /// A null payType reads as an empty string, so callers can compare it or call string
        /// methods without a null check.
        /// </summary>
        [JsonIgnore] public string payMethodCode => this.payType ?? string.Empty;
        [JsonIgnore] public string chargeName => this.payTypeName;
        [JsonIgnore] public string logName => this.statusName;

        /// <summary>
        /// 已支付 (status 1)
        /// </summary>
        [JsonIgnore] public bool IsPay => this.status == 1;

        // 所属账单行 (账单号, 单号, 流水号)
        public string code { get; set; }
        /// <summary>
        /// These bill-line and refund fields are ordinary serialized properties, filled only when
        /// the source JSON carries them.
        /// </summary>
        public string subOrder { get; set; }
        public string taxNo { get; set; }
        public string orderId { get; set; }
        public string payTime { get; set; }

        // 退款状态 (第三方退款时)
        public int isJzRefund { get; set; }
        public string JzRefundText { get; set; }
        public string refundRemark { get; set; }
        public int ItemGroup { get; set; }
        public string TransitionId { get; set; }
        public string tradeTypeId { get; set; }
        public string TaxNo { get; set; }
        public string Align_goods_no { get; set; }
        public string chWorkNo { get; set; }
        public string chRefundText { get; set; }
        public int chStatus { get; set; }
        public int afterChStatus { get; set; }
        public List<ViewModels.QueryBillOrder.CHRefundAttach> chRefundAttachList { get; set; }
        public List<ViewModels.QueryBillOrder.CleanCrystalOrderItemModel> cleanCrystalOrderItemList { get; set; }
        public List<ViewModels.QueryBillOrder.CleanCrystalNewOrderMasterModel> cleanCrystalNewOrderMasterList { get; set; }
    }

    /// <summary>
    /// 账单明细读账单时用的名字 => 本模型的字段
    /// </summary>
    public partial class OrderInfoDetail
    {
        /// <summary>
        /// OrderId and OutParkingId both read orderno, and PlateNo reads cardNo. None of them can
        /// be set.
        /// </summary>
        [JsonIgnore] public int OrderStatus => this.status;
        [JsonIgnore] public string OrderId => this.orderno;
        [JsonIgnore] public string OutParkingId => this.orderno;
        [JsonIgnore] public string CreatedAt => this.createTime;
        [JsonIgnore] public string PlateNo => this.cardNo;

        public int RefundStatus { get; set; }
        public int ParkinglotType { get; set; }
        public int OrderType { get; set; }

        /// <summary>
        /// 明细行数
        /// </summary>
        public int Total { get; set; }

        /// <summary>
        /// 停留时长 (毫秒)
        /// </summary>
        public double ParkDuration { get; set; }

        /// <summary>
        /// 停留时长 (分钟, 服务端给出)
        /// </summary>
        public string TotalDuration { get; set; }

        /// <summary>
        /// Starts as an empty string rather than null, so a bill without a remark still gives a
        /// usable string.
        /// </summary>
        public string Remark { get; set; } = string.Empty;
    }

    /// <summary>
    /// 账单查询的明细项用的名字 => 本模型的字段; 打印与报表的标记
    /// </summary>
    public partial class OrderItemModel
    {
        /// <summary>
        /// These aliases write through to the real fields. Setting items changes itemName, and the
        /// JSON carries only itemName.
        /// </summary>
        [JsonIgnore] public string items { get => this.itemName; set => this.itemName = value; }
        [JsonIgnore] public string orderItemNo { get => this.orderId; set => this.orderId = value; }
        [JsonIgnore] public double quantity { get => this.num; set => this.num = value; }

        /// <summary>
        /// 明细的科目代码 (无时为空)
        /// </summary>
        public string code { get; set; } = string.Empty;

        /// <summary>
        /// 明细的流水号 (无时为单号)
        /// </summary>
        [JsonProperty] public string taxNo { get => this.taxNoValue ?? this.orderId; set => this.taxNoValue = value; }
        /// <summary>
        /// This is the backing field for taxNo. While it is null the getter falls back to orderId:
        /// with taxNoValue null and orderId "A1", taxNo reads "A1". Because taxNo has JsonProperty,
        /// that fallback is also what gets serialized. Setting taxNo to null restores the fallback.
        /// </summary>
        private string taxNoValue;

        public string taxMark { get; set; }
        public string addressType { get; set; }
        public double taxAmount { get; set; }
        public double taxRate { get; set; }
        public string taxName { get; set; }
        public string taxGoodNo { get; set; }
        public string taxGoodPriceName { get; set; }
        public string taxGoodUnit { get; set; }
        public string taxGoodModel { get; set; }
        public double taxBal01 { get; set; }
        public double taxBal02 { get; set; }
        public double taxBal03 { get; set; }
        public int printOrder { get; set; }
        public bool IsSumNo1 { get; set; }
        /// <summary>
        /// IsSumNo4 starts true while the other flags start false, so a new item is counted in that
        /// sum unless cleared.
        /// </summary>
        public bool IsSumNo4 { get; set; } = true;
        public bool IsSumNo5 { get; set; }
        public bool IsDetail { get; set; }
        public bool IsPayOut { get; set; }
        public bool IsReportShow { get; set; }
        public int ItemType { get; set; }
    }
}

namespace BEA01.Dto
{
    /// <summary>
    /// 账单明细读的名字: 账单, 各明细行 (项目, 优惠券, 线上支付)
    /// </summary>
    public partial class OrderDetailListRes
    {
        /// <summary>
        /// Alias of orderInfo that is not serialized.
        /// </summary>
        [JsonIgnore] public Models.QueryBillOrder.OrderInfoDetail OrderInfoData => this.orderInfo;

        /// <summary>
        /// Each null list counts as empty, and rows come in a fixed order: all items, then all
        /// coupons, then all online payments. For example, two items, a null coupon list and one
        /// payment give three rows. Every read builds a new list of new row objects, so a caller
        /// that uses it repeatedly should keep the result.
        /// </summary>
        [JsonIgnore]
        public List<ViewModels.QueryBillOrder.OrderDetailRow> OrderDetailData =>
            (this.detailList ?? new List<Models.QueryBillOrder.OrderItemModel>()).Select(i => new ViewModels.QueryBillOrder.OrderDetailRow(Iservices.Enums.ServiceType_MEMU_SERVICE_TRADE_PARKING_ORDER.CostDetail, i))
            .Concat((this.coupList ?? new List<Models.QueryBillOrder.CouponModel>()).Select(c => new ViewModels.QueryBillOrder.OrderDetailRow(Iservices.Enums.ServiceType_MEMU_SERVICE_TRADE_PARKING_ORDER.Coupon, c)))
            .Concat((this.onlinePaymentList ?? new List<Models.QueryBillOrder.OnLinePayModel>()).Select(p => new ViewModels.QueryBillOrder.OrderDetailRow(Iservices.Enums.ServiceType_MEMU_SERVICE_TRADE_PARKING_ORDER.OnlinePay, p)))
            .ToList();
    }
}
