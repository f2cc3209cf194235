/*
 * Describes one payment method: its display name, id, icon and colours, plus a set of options held
 * as strings. type and payType are numeric longs. PayType is a read-only alias of name, and
 * payAmount holds the payment limit as a double. No member checks or converts its value.
 */
namespace DRAROTRA.Models
{
    /// <summary>
    /// 支付方式模型
    /// </summary>
    public class PayMethodModel
    {
        private string _name;
        private string _id;
        private string _icons;
        private string _backcolor;
        private string _forecolor;
        /// <summary>
        /// Stored as a string, like the other is-prefixed fields below. Nothing in this class
        /// parses them, so their allowed values depend on the code that fills and reads them.
        /// </summary>
        private string _isHave;
        private string _isExceedMoney;
        /// <summary>
        /// type and payType are separate numeric fields, and neither is tied to the PayType
        /// property.
        /// </summary>
        private long _type;
        private long _payType;
        private string _isReceived;
        private string _isNoCardPay;
        private string _noCardValidMethod;
        /// <summary>
        /// Kept apart from noCardValidMethod, and nothing here keeps the method and its name
        /// consistent.
        /// </summary>
        private string _noCardValidMethodName;
        private string _isNoCardPhoneValid;
        private string _isCardPhoneValid;

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string icons
        {
            get { return _icons; }
            set { _icons = value; }
        }

        public string backcolor
        {
            get { return _backcolor; }
            set { _backcolor = value; }
        }

        public string forecolor
        {
            get { return _forecolor; }
            set { _forecolor = value; }
        }

        public string isHave
        {
            get { return _isHave; }
            set { _isHave = value; }
        }

        public string isExceedMoney
        {
            get { return _isExceedMoney; }
            set { _isExceedMoney = value; }
        }

        public long type
        {
            get { return _type; }
            set { _type = value; }
        }

        public long payType
        {
            get { return _payType; }
            set { _payType = value; }
        }

        public string isReceived
        {
            get { return _isReceived; }
            set { _isReceived = value; }
        }

        public string isNoCardPay
        {
            get { return _isNoCardPay; }
            set { _isNoCardPay = value; }
        }

        public string noCardValidMethod
        {
            get { return _noCardValidMethod; }
            set { _noCardValidMethod = value; }
        }

        public string noCardValidMethodName
        {
            get { return _noCardValidMethodName; }
            set { _noCardValidMethodName = value; }
        }

        public string isNoCardPhoneValid
        {
            get { return _isNoCardPhoneValid; }
            set { _isNoCardPhoneValid = value; }
        }

        public string isCardPhoneValid
        {
            get { return _isCardPhoneValid; }
            set { _isCardPhoneValid = value; }
        }

        /// <summary>
        /// 支付方式名称
        /// </summary>
        public string PayType
        {
            // Returns the payment method name, not the numeric payType. The two property names
            // differ only in the case of their first letter.
            get { return _name; }
        }

        /// <summary>
        /// 支付金额上限 (0 为不限)
        /// </summary>
        public double payAmount { get; set; }
    }
}
