namespace BEA01.Dto.request
{
    /// <summary>
    /// One coupon applied in payment; num says how many are used.
    /// </summary>
    public class CouponInfo
    {
        /// <summary>
        /// 优惠券uuid
        /// </summary>
        public string coupId { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int num { get; set; } 
        /// <summary>
        /// 优惠券码
        /// </summary>
        public string ticketNo { get; set; }
    }
}
