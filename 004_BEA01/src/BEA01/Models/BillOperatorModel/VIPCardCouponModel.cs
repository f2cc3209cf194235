namespace BEA01.Models.BillOperatorModel
{
    /// <summary>
    /// 卡内优惠券列表
    /// </summary>
    public class VIPCardCouponModel
    {
        /// <summary>
        /// 优惠券表的ID
        /// </summary>
        public string cardId { get; set; }

        /// <summary>
        /// 优惠券ID
        /// </summary>
        public string coupId { get; set; }

        /// <summary>
        /// 优惠卷名称
        /// </summary>
        public string coupName { get; set; }

        /// <summary>
        /// 优惠券总数量
        /// </summary>
        public int count { get; set; }

        /// <summary>
        /// 券号 (使用券时的名字)
        /// </summary>
        public string FCouponID => this.coupId;

        /// <summary>
        /// 每张券的金额 (打开卡券窗口时由可用优惠券填入)
        /// </summary>
        public decimal FMoney { get; set; }
    }
}
