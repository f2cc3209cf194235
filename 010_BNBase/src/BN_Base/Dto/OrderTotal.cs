namespace BN_Base.Dto
{
    /// <summary>
    /// These totals are doubles, so sums can drift slightly from exact decimal values.
    /// </summary>
    public class OrderTotal
    {
        /// <summary>
        /// 数量
        /// </summary>
        public double allNum { get; set; }
        /// <summary>
        /// 金额
        /// </summary>
        public double allAmount { get; set; }
        /// <summary>
        /// 优惠金额
        /// </summary>
        public double allDiscAmount { get; set; }
    }
}
