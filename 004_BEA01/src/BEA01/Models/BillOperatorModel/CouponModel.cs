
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


        // 优惠券界面读取的名字
        public string couponDesc => this.coupName;
        /// <summary>
        /// couponDesc and CouponName return coupName, and couponPrice and CouponAmount return
        /// amount, still as text. Changing coupName or amount changes all four at once.
        /// </summary>
        public string couponPrice => this.amount;
        public string CouponName => this.coupName;
        public string CouponAmount => this.amount;

        /// <summary>
        /// 券所属的支付方式
        /// </summary>
        public string paymethodId { get; set; }

        /// <summary>
        /// 选用的张数
        /// </summary>
        public int CouponNum { get; set; }
    }
}
