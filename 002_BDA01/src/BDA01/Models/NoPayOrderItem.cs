/*
 * Holds a flat set of settable totals with no behavior: payAmtTotal and itemNumTotal, then paired
 * Num and Amt values for each category.
 */
using System.Diagnostics.CodeAnalysis;

namespace BDA01.Models
{
    public class NoPayOrderItem
    {
        public double payAmtTotal { get; set; }
        public int itemNumTotal { get; set; }
        public int staffItemNum { get; set; }
        public double staffItemAmt { get; set; }
        /// <summary>
        /// Unlike PaidOrderItem, these Num values are double, not int, so they can store fractional
        /// counts; only itemNumTotal and staffItemNum here are int.
        /// </summary>
        public double rollNum { get; set; }
        public double roolAmt { get; set; }
        public double chooseNum { get; set; }
        public double chooseAmt { get; set; }
        public double callNum { get; set; }
        public double callAmt { get; set; }
        public double pickNum { get; set; }
        public double pickAmt { get; set; }
        public double wheelNum { get; set; }
        public double wheelAmt { get; set; }
        public double addNum { get; set; }
        public double addAmt { get; set; }
    }
}
