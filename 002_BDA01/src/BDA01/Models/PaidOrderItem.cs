/*
 * Carries settable totals with no logic and follows NoPayOrderItem's layout, except that it has no
 * itemNumTotal and stores every Num value as int.
 */
namespace BDA01.Models
{
    public class PaidOrderItem
    {
        public double payAmtTotal { get; set; }
        public int staffItemNum { get; set; }
        public double staffItemAmt { get; set; }
        /// <summary>
        /// As ints, these counts hold only whole numbers, from int.MinValue to int.MaxValue.
        /// </summary>
        public int rollNum { get; set; }
        public double roolAmt { get; set; }
        public int chooseNum { get; set; }
        public double chooseAmt { get; set; }
        public int callNum { get; set; }
        public double callAmt { get; set; }
        public int pickNum { get; set; }
        public double pickAmt { get; set; }
        public int wheelNum { get; set; }
        public double wheelAmt { get; set; }
        public int addNum { get; set; }
        public double addAmt { get; set; }
    }
}
