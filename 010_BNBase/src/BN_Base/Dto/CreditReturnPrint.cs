/*
 * Holds a credit repayment receipt for the cashier counter: the order number, customer name and
 * repaid amount, plus nested sections for the payment method, member card and online payment. Each
 * section is its own object referenced by the receipt, and every property just reads or writes its
 * backing field.
 */
namespace BN_Base.Dto
{
    /// <summary>
    /// 款台小票回结单模型。
    /// </summary>
    public class CreditReturnPrint
    {
        #region Fields

        private string _orderno;
        private string _custname;
        /// <summary>
        /// The repay amount is a double stored as given; it is not derived from payInfo or the card
        /// amount, so totals across sections are not reconciled here.
        /// </summary>
        private double _repayamount;
        /// <summary>
        /// The three section references start as null, and a receipt can carry any combination of
        /// them, so readers must check each one before use.
        /// </summary>
        private CreditReturnPayInfo _payinfo;
        private CreditReturnCard _crd;
        private CreditReturnOnline _online;

        #endregion Fields

        #region Properties

        /// <summary>
        /// 订单编号
        /// </summary>
        public string orderNo { get => _orderno; set => _orderno = value; }

        /// <summary>
        /// 客户姓名
        /// </summary>
        public string custName { get => _custname; set => _custname = value; }

        /// <summary>
        /// 回结金额
        /// </summary>
        public double rePayAmount { get => _repayamount; set => _repayamount = value; }

        /// <summary>
        /// 打印支付信息
        /// </summary>
        public CreditReturnPayInfo payInfo { get => _payinfo; set => _payinfo = value; }

        /// <summary>
        /// 打印会员卡信息
        /// </summary>
        public CreditReturnCard membercard { get => _crd; set => _crd = value; }

        /// <summary>
        /// 打印线上支付信息
        /// </summary>
        public CreditReturnOnline onlinePayInfo { get => _online; set => _online = value; }
        #endregion Properties
    }

    /// <summary>
    /// 小票支付模式
    /// </summary>
    public class CreditReturnPayInfo
    {
        #region Fields

        private string _payname;
        private double _payamount;

        #endregion Fields

        #region Properties
        /// <summary>
        /// 支付模式
        /// </summary>
        public string payName { get => _payname; set => _payname = value; }

        /// <summary>
        /// 支付金额
        /// </summary>
        public double payAmount { get => _payamount; set => _payamount = value; }
        #endregion Properties
    }

    /// <summary>
    /// 小票卡列模式
    /// </summary>
    public class CreditReturnCard
    {
        #region Fields

        private string _cardno;
        /// <summary>
        /// amount and balance are independent stored values; no balance is recomputed from amount
        /// here, so setting amount to 20 leaves balance unchanged.
        /// </summary>
        private double _amount;
        private double _balance;

        #endregion Fields

        #region Properties
        /// <summary>
        /// 卡号
        /// </summary>
        public string cardno { get => _cardno; set => _cardno = value; }

        /// <summary>
        /// 消费金额
        /// </summary>
        public double amount { get => _amount; set => _amount = value; }

        /// <summary>
        /// 余额
        /// </summary>
        public double balance { get => _balance; set => _balance = value; }

        #endregion Properties
    }
}
