using System.Collections.Generic;

namespace BN_Base.Dto
{
    /// <summary>
    /// Cashier report payload. Detail amounts are doubles, but the totals in payTotalInfo are
    /// strings.
    /// </summary>
    public class CashierReportPrint
    {
        /// <summary>
        /// 开始时间
        /// </summary>
        public string startDate { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public string endDate { get; set; }
        /// <summary>
        /// 支付方式统计
        /// </summary>
        public List<PayInfoDetail> payList { get; set; }
        /// <summary>
        /// 退卡统计
        /// </summary>
        public List<PayInfoDetail> cardList { get; set; }
        /// <summary>
        /// 票卷统计
        /// </summary>
        public List<CouponDetail> couponList { get; set; }
        /// <summary>
        /// 支付总计
        /// </summary>
        public List<PayTotalModel> payTotalInfo { get; set; }
    }
    /// <summary>
    /// Shared by payList and cardList. payAmount is the amount billed and realPayAmount the amount
    /// actually received.
    /// </summary>
    public class PayInfoDetail
    {
        /// <summary>
        /// 付款方式名称
        /// </summary>
        public string payName { get; set; }
        /// <summary>
        /// 付款金额
        /// </summary>
        public double payAmount { get; set; }
        /// <summary>
        /// 实收金额
        /// </summary>
        public double realPayAmount { get; set; }
    }
    /// <summary>
    /// couponCount is held as a string, not a number.
    /// </summary>
    public class CouponDetail
    {
        /// <summary>
        /// 票卷名称
        /// </summary>
        public string couponName { get; set; }
        /// <summary>
        /// 票卷张数
        /// </summary>
        public string couponCount { get; set; }
        /// <summary>
        /// 付款金额
        /// </summary>
        public double payAmount { get; set; }
        /// <summary>
        /// 实收金额
        /// </summary>
        public double realPayAmount { get; set; }
    }
    /// <summary>
    /// Although it holds totals, payTotalInfo is a list of these rather than a single object.
    /// </summary>
    public class PayTotalModel
    {
        /// <summary>
        /// 总付款笔数
        /// </summary>
        public int payInfoCount { get; set; }
        /// <summary>
        /// 总付款金额
        /// </summary>
        public string payInfoTotalAmount { get; set; }
        /// <summary>
        /// 总实收金额
        /// </summary>
        public string realTotalAmount { get; set; }
    }
}
