using System.Windows;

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
    }
}
