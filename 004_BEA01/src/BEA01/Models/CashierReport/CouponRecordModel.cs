/*
 * Plain data holders for a cashier report: per-payment-type coupon rows, per-payment-type payment
 * rows and a summary total. Coupon rows and payment rows both expose SaleBillID as their payType,
 * so rows of either kind with the same payment type share that key.
 */
namespace BEA01.Models.CashierReport
{
    public  class CouponRecordModel
    {
        public string payType { get; set; }
        public string couponName { get; set; }
        public int couponCount { get; set; }
        /// <summary>
        /// Coupon amounts are held as strings, unlike the double amounts in PayInfoRecordModel, so
        /// arithmetic on them needs parsing first.
        /// </summary>
        public string couponPayAmount { get; set; }
        public string couponRealAmount { get; set; }
        public string couponCardPayAmount { get; set; }
        public string couponCreditCustAmount { get; set; }
        public string couponTotalPayAmount { get; set; }
        public string couponTotalRealAmount { get; set; }


        /// <summary>
        /// 所属的收款 (按支付方式)
        /// </summary>
        public string SaleBillID => this.payType;
    }
    public  class PayInfoRecordModel
    {
        public string payType { get; set; }
        public string payTypeName { get; set; }
        public double payAmount { get; set; }
        public double realPayAmount { get; set; }
        public double cardPayAmount { get; set; }
        public double realCardPayAmount { get; set; }
        public double creditCustAmount { get; set; }
        public double totalPayAmount { get; set; }
        public double totalRealPayAmount { get; set; }


        /// <summary>
        /// 收款的键 (支付方式)
        /// </summary>
        public string SaleBillID => this.payType;
    }
    public  class PayTotalModel
    {
        public int payInfoCount { get; set; }
        /// <summary>
        /// Both totals are strings, while the count is an int.
        /// </summary>
        public string payInfoTotalAmount { get; set; }
        public string realTotalAmount { get; set; }
    }
}
