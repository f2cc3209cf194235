/*
 * Holds a set of paired counts and amounts as plain auto-properties. No member computes or checks
 * another, so totals such as payAmtTotal are whatever the caller assigns. Every property starts at
 * zero on a new instance.
 */
namespace BDA01.Models
{
    public class OtherDayNoPaid
    {
        /// <summary>
        /// Amounts are double, so sums can drift: adding 0.1 and 0.2 gives 0.30000000000000004, not
        /// 0.3.
        /// </summary>
        public double payAmtTotal
        {
            get;
            set;
        }

        /// <summary>
        /// Only itemNumTotal and staffItemNum are int; the other counts are double, so they can
        /// carry fractions.
        /// </summary>
        public int itemNumTotal
        {
            get;
            set;
        }

        public int staffItemNum
        {
            get;
            set;
        }

        public double staffItemAmt
        {
            get;
            set;
        }

        /// <summary>
        /// 卷数量
        /// </summary>
        public double rollNum
        {
            get;
            set;
        }

        /// <summary>
        /// 卷金额
        /// </summary>
        public double roolAmt
        {
            get;
            set;
        }

        /// <summary>
        /// 筹码数量
        /// </summary>
        public double chooseNum
        {
            get;
            set;
        }

        /// <summary>
        /// 筹码金额
        /// </summary>
        public double chooseAmt
        {
            get;
            set;
        }

        /// <summary>
        /// As with each count and amount pair here, callNum and callAmt are set separately, and
        /// nothing ties an amount to its count.
        /// </summary>
        public double callNum
        {
            get;
            set;
        }

        public double callAmt
        {
            get;
            set;
        }

        /// <summary>
        /// 领取冻结数量
        /// </summary>
        public double pickNum
        {
            get;
            set;
        }

        /// <summary>
        /// 领取冻结金额
        /// </summary>
        public double pickAmt
        {
            get;
            set;
        }

        /// <summary>
        /// 轮子数量
        /// </summary>
        public double wheelNum
        {
            get;
            set;
        }

        /// <summary>
        /// 轮子金额
        /// </summary>
        public double wheelAmt
        {
            get;
            set;
        }


        /// <summary>
        /// 扣人物品数量
        /// </summary>
        public double addNum
        {
            get;
            set;
        }

        /// <summary>
        /// 扣人物品金额
        /// </summary>
        public double addAmt
        {
            get;
            set;
        }
    }
}
