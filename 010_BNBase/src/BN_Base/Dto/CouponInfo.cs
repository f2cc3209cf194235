using System;

namespace BN_Base.Dto
{
    /// <summary>
    /// 优惠券
    /// </summary>
    public class CouponInfo
    {
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string coupName { get; set; }

        /// <summary>
        /// 优惠券编号
        /// </summary>
        public string num { get; set; }

        /// <summary>
        /// 券号
        /// </summary>
        public String ticketNo { get; set; }

    }
}
