
namespace BEA01.Models.BillOperatorModel
{
    /// <summary>
    /// 优惠券
    /// </summary>
    public class CouponModel
    {
        /// <summary>
        /// 优惠券id
        /// </summary>
        public  string coupId { get; set; }

        /// <summary>
        /// 金额
        /// </summary>

        public  string amount { get; set; }

        /// <summary>
        ///  名称
        /// </summary>
        public  string coupName { get; set; }

        /// <summary>
        /// 类型
        /// </summary>

        public  string type { get; set; }

        /// <summary>
        /// 数量
        /// </summary>

        public  int num { get; set; }
        /// <summary>
        /// 编号
        /// </summary>

        public  string coupno { get; set; }
    }
}
