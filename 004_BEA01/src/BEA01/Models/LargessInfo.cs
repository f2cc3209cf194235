/*
 * Request and reply shapes for looking up e-coupons by payment method, till and shop, together
 * with the amount reply of a payment-mode attribute query. A shared static table, PAYCODES, maps
 * payment method IDs to their codes.
 */
using System.Collections.Generic;

namespace BEA01.Models
{
    /// <summary>
    /// 电子券查询: 支付方式、收银机、门店
    /// </summary>
    public class ReqLargessInfo
    {
        public List<string> paymethodIds { get; set; }
        public string posCode { get; set; }
        /// <summary>
        /// The date is carried as text, and no format is enforced here.
        /// </summary>
        public string date { get; set; }
        public string shopCode { get; set; }
        public string accountName { get; set; }
    }

    /// <summary>
    /// 电子券查询的结果
    /// </summary>
    public class ResLargessInfo
    {
        /// <summary>
        /// data can be null, while a present LargessInfoData always starts with an empty coupon
        /// list.
        /// </summary>
        public LargessInfoData data { get; set; }
    }

    public class LargessInfoData
    {
        public List<ECouponModel> ecoupons { get; set; } = new List<ECouponModel>();
    }

    /// <summary>
    /// 一张电子券: 条码、支付方式、金额、活动
    /// </summary>
    public class ECouponModel
    {
        public string barCode { get; set; }
        public string paymethodId { get; set; }
        public double amt { get; set; }
        public string stageId { get; set; }
        public string name { get; set; }
    }

    /// <summary>
    /// 电子券可用金额的查询结果
    /// </summary>
    public class PayModeAttributeRes
    {
        public PayModeAttribute data { get; set; }
    }

    public class PayModeAttribute
    {
        public double amount { get; set; }
    }
}

namespace BEA01
{
    /// <summary>
    /// 支付方式的代码 (按支付方式 ID; 支付方式读入时登记)
    /// </summary>
    public static class Model
    {
        /// <summary>
        /// The table starts empty and is shared by the whole process; shown code never fills it.
        /// </summary>
        public static readonly Dictionary<string, string> PAYCODES = new Dictionary<string, string>();
    }
}
