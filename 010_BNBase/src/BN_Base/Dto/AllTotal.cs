using System.Collections.Generic;

namespace BN_Base.Dto
{
    /// <summary>
    /// All amounts are double, so sums and differences can carry binary rounding error. Round
    /// before comparing or printing them. couplist stays null until assigned.
    /// </summary>
    public class AllTotal
    {
        /// <summary>
        /// 消费金额
        /// </summary>
        public double totalAmount { get; set; }
        /// <summary>
        /// 优惠券金额
        /// </summary>
        public double coupDiscAmount { get; set; }
        /// <summary>
        /// 消费实付金额
        /// </summary>
        public double payAmount { get; set; }
        /// <summary>
        /// 优惠券实抵金额
        /// </summary>
        public double coupPayAmount { get; set; }
        /// <summary>
        /// 实抵金额
        /// </summary>
        public double discAmount { get; set; }
        /// <summary>
        /// 未付金额
        /// </summary>
        public double noPayAmount { get; set; }
                /// <summary>
        /// 优惠券
        /// </summary>
        public List<CouponInfo> couplist { get; set; }
    }
}
