/*
 * Holds one credit coupon record under its raw field names and adds aliases for a payment screen.
 * Each alias only returns a raw field, except CurrAmount, which also writes currAmount, so setting
 * it changes UsableAmount as well.
 */
namespace BEA01.Models.CreditPay
{
    public  class CreditModel
    {
        public string coupId { get; set; }
        public string code { get; set; }
        public string coupName { get; set; }
        public string mnemonic { get; set; }
        public int period { get; set; }
        /// <summary>
        /// The string periodVals is what PeriodName shows, next to the int period; typeVals plays
        /// the same part for CreditType and type.
        /// </summary>
        public string periodVals { get; set; }
        public string planId { get; set; }
        public string planName { get; set; }
        public double currAmount { get; set; }
        public double payAmount { get; set; }
        public double monthAmount { get; set; }
        public double maxAmount { get; set; }
        public int type { get; set; }
        public string typeVals { get; set; }
        /// <summary>
        /// Dates stay strings, and ExpiryDate returns endDate as is, without parsing.
        /// </summary>
        public string stratDate { get; set; }
        public string endDate { get; set; }


        // 购物金付款界面读取的名字
        public string CreditName => this.coupName;
        public string CreditCode => this.code;
        public string CreditType => this.typeVals;
        public string CreditPlu => this.mnemonic;
        public double UsableAmount => this.currAmount;
        public string PlanName => this.planName;
        public string PeriodName => this.periodVals;
        public double CurrAmount { get => this.currAmount; set => this.currAmount = value; }
        public string ExpiryDate => this.endDate;
    }
}
