using System;

namespace BN_Base.Dto
{
    /// <summary>
    /// num is double, so fractional quantities are allowed. amount and discAmount can carry
    /// floating-point rounding.
    /// </summary>
    public class OrderItem
    {
        /// <summary>
        /// 项目名称
        /// </summary>
        public String itemName { get; set; }
        /// <summary>
        /// 卡号
        /// </summary>
        public String cardno { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public double num { get; set; }
        /// <summary>
        /// 金额
        /// </summary>
        public double amount { get; set; }
        /// <summary>
        /// 优惠金额
        /// </summary>
        public double discAmount { get; set; }
    }
}
