/*
 * Carries the details of one payment as plain data, with each lowercase property passing straight
 * through to a private field. Only payAmount is numeric; every other value, including amount, num
 * and AvailableBalance, is a string. Three read-only properties at the end expose payName,
 * typeName and payAmount under second names. The class does not validate, convert or cross-check
 * any field.
 */
namespace BEA01.Models.BillOperatorModel
{
    /// <summary>
    /// 支付model
    /// </summary>
    public class PayModel
    {
        private string _payType;
        private string _payName;
        private string _typeName;
        /// <summary>
        /// This is the only double; amount and cardInputPayAmount below are strings, and nothing
        /// keeps them in step. For example, setting payAmount to 50 leaves amount null.
        /// </summary>
        private double _payAmount;
        private string _coupId;
        private string _custId;
        private string _num;
        /// <summary>
        /// Being a string, amount can hold any text; a reader that needs a number must parse it and
        /// handle null or non-numeric input itself.
        /// </summary>
        private string _amount;
        private string _terminalTime;
        private string _outTradeNo;
        private string _terminalTrace;
        private string _cardId;
        private string _cardType;
        /// <summary>
        /// The balance is also a string, so comparing it with payAmount needs a parse first; the
        /// class performs no such check.
        /// </summary>
        private string _AvailableBalance;
        private string _NoMemberCardPay;
        private string _hardOrderDepositId;
        private string _cardInputPayAmount;
        private string _authOperater;
        /// <summary>
        /// The lowercase properties are the only writable members; each one stores exactly what it
        /// is given.
        /// </summary>
        public string payType
        {
            get { return _payType; }
            set { _payType = value; }
        }
        public string payName
        {
            get { return _payName; }
            set { _payName = value; }
        }
        public string typeName
        {
            get { return _typeName; }
            set { _typeName = value; }
        }
        public double payAmount
        {
            get { return _payAmount; }
            set { _payAmount = value; }
        }
        public string coupId
        {
            get { return _coupId; }
            set { _coupId = value; }
        }
        public string custId
        {
            get { return _custId; }
            set { _custId = value; }
        }
        public string num
        {
            get { return _num; }
            set { _num = value; }
        }
        public string amount
        {
            get { return _amount; }
            set { _amount = value; }
        }
        public string terminalTime
        {
            get { return _terminalTime; }
            set { _terminalTime = value; }
        }
        public string outTradeNo
        {
            get { return _outTradeNo; }
            set { _outTradeNo = value; }
        }
        public string terminalTrace
        {
            get { return _terminalTrace; }
            set { _terminalTrace = value; }
        }
        public string cardId
        {
            get { return _cardId; }
            set { _cardId = value; }
        }
        public string cardType
        {
            get { return _cardType; }
            set { _cardType = value; }
        }
        public string AvailableBalance
        {
            get { return _AvailableBalance; }
            set { _AvailableBalance = value; }
        }
        public string NoMemberCardPay
        {
            get { return _NoMemberCardPay; }
            set { _NoMemberCardPay = value; }
        }
        public string hardOrderDepositId
        {
            get { return _hardOrderDepositId; }
            set { _hardOrderDepositId = value; }
        }
        public string cardInputPayAmount
        {
            get { return _cardInputPayAmount; }
            set { _cardInputPayAmount = value; }
        }
        public string authOperater
        {
            get { return _authOperater; }
            set { _authOperater = value; }
        }

        /// <summary>
        /// These read-only aliases have no setter, so they can only be filled through the lowercase
        /// properties. PayAmount here returns 0 until payAmount is set, whereas
        /// PayMethodModel.PayAmount can be assigned directly.
        /// </summary>
        public string PayName => this.payName;
        public string TypeName => this.typeName;
        public double PayAmount => this.payAmount;
    }
}
