/*
 * Works out a single item's discount, where the first text value that parses decides the rule.
 */
namespace BEA01.ViewModels.SingleItemDisc
{
    public partial class SingleItemDiscViewModel
    {
        /// <summary>
        /// 处理中
        /// </summary>
        public bool IsLoading { get; set; }
    }

    /// <summary>
    /// 单项优惠的金额: 有实收金额时为项目金额减实收; 否则有折扣 (如 8.5 折) 时按折扣; 否则为折让金额
    /// </summary>
    public static class SingleItemDiscRule
    {
        public static double Discount(double amount, string realAmount, string discRate, double discAmount)
        {
            double value;
            if (double.TryParse(realAmount, out value))
            {
                return System.Math.Round(amount - value, 2);
            }
            if (double.TryParse(discRate, out value) && value > 0 && value < 10)
            {
                // The rate must lie strictly between 0 and 10. For example, 100 at "8.5" gives 100
                // × 1.5 / 10 = 15, while "10" falls through to discAmount.
                return System.Math.Round(amount * (10 - value) / 10, 2);
            }
            return discAmount;
        }
    }
}
