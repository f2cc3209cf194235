/*
 * Plain data holders for pick-up batch flags, settlement bills, prepayments, credit-day settings
 * and member authentication records, with no behaviour of their own.
 */
using System;

namespace BEA01.Models
{
    /// <summary>
    /// 提货批次标记
    /// </summary>
    public class HoldBillBatchFlagEntity
    {
        public string HoldBillBatchCode { get; set; }
        public string HoldBillBatchFlag { get; set; }
        public DateTime? RecordAt { get; set; }
        public string RecordUid { get; set; }
        public string RecordName { get; set; }
        public DateTime? SaleDate { get; set; }
        public string PoCode { get; set; }
    }

    /// <summary>
    /// 清算单
    /// </summary>
    public class HoldBillEntity
    {
        public string PaymentWayCode { get; set; }
        public DateTime? RecordAt { get; set; }
        public string CheckFlag2 { get; set; }
        public string OverdueFlag { get; set; }
        public string SourceModel { get; set; }
        public string Summary3 { get; set; }
        /// <summary>
        /// OpenBalance is not nullable and reads 0 when never set, unlike the nullable dates around
        /// it.
        /// </summary>
        public double OpenBalance { get; set; }
    }

    /// <summary>
    /// 预付
    /// </summary>
    public class PrepayEntity
    {
        public string PaymentWayCode { get; set; }
        public DateTime? CreditDate { get; set; }
    }

    /// <summary>
    /// 挂账天数设定
    /// </summary>
    public class TMConfigEntity
    {
        /// <summary>
        /// isNew holds a nullable date, not a flag.
        /// </summary>
        public DateTime? isNew { get; set; }
        /// <summary>
        /// The credit days are a plain int, so an unset value reads 0.
        /// </summary>
        public int cardCreditDay { get; set; }
    }

    /// <summary>
    /// 会员认证记录
    /// </summary>
    public class VIPAuthenticationEntity
    {
        public string qrID { get; set; }
        /// <summary>
        /// AuthAt is null when no authentication time is recorded.
        /// </summary>
        public DateTime? AuthAt { get; set; }
    }
}
