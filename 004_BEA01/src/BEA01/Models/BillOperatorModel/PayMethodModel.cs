/*
 * Holds one payment method as plain data, extending BEA01_BaseModel. It has no logic of its own:
 * each lowercase property reads and writes its private field, and three read-only properties near
 * the end expose some of those values under second names. Every value except PayAmount is a
 * string, so the yes/no-style members are also strings and have to be tested by string comparison.
 * Nothing is checked or converted on assignment.
 */
namespace BEA01.Models.BillOperatorModel
{
    /// <summary>
    /// 支付方式
    /// </summary>
    public class PayMethodModel : BEA01_BaseModel
    {
        /// <summary>
        /// Every backing field starts as null, and no setter rejects null or empty input, so
        /// reading null back means the value was never assigned.
        /// </summary>
        private string _name;
        private string _id;
        private string _icons;
        private string _backcolor;
        private string _forecolor;
        /// <summary>
        /// These two are strings, not bools, so code reading them must compare text; a null here is
        /// a distinct third state that a bool would not have.
        /// </summary>
        private string _isHave;
        private string _isExceedMoney;

        /// <summary>
        /// The names of this second group do not tell the maintainer how its strings relate to one
        /// another; the class does not check them against each other, so a caller can set any
        /// combination.
        /// </summary>
        private string _type;
        private string _payType;
        private string _isReceived;
        private string _isNoCardPay;
        private string _isCardValid;
        private string _noCardValidMethod;
        private string _cardValidMethod;
        private string _noCardValidMethodName;

        /// <summary>
        /// Like the other is-prefixed members these are plain strings with no default, so both stay
        /// null until assigned.
        /// </summary>
        private string _isNoCardPhoneValid;
        private string _isCardPhoneValid;
        /// <summary>
        /// Each property of this form is a direct pass-through with no side effects, so assigning
        /// it is the same as setting the field.
        /// </summary>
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
        public string type
        {
            get { return _type; }
            set { _type = value; }
        }
        public string payType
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
        public string isCardValid
        {
            get { return _isCardValid; }
            set { _isCardValid = value; }
        }
        public string noCardValidMethod
        {
            get { return _noCardValidMethod; }
            set { _noCardValidMethod = value; }
        }
        public string cardValidMethod
        {
            get { return _cardValidMethod; }
            set { _cardValidMethod = value; }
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
        /// These aliases have no setter and read the field on every access: after icons is set to a
        /// new value, Icon returns that value too. Values can only go in through the lowercase
        /// properties.
        /// </summary>
        public string Icon => this.icons;
        public string PayCHName => this.name;
        public string PAY_INSTITUTION => this.payType;

        /// <summary>
        /// 收款人与工号 (账单查询的收款明细)
        /// </summary>
        public string userName { get; set; }
        /// <summary>
        /// Unlike the members above, this is an auto-property with no hand-written field; it is
        /// null until set.
        /// </summary>
        public string workNo { get; set; }


        /// <summary>
        /// 用这个方式支付的金额 (挂账支付后)
        /// </summary>
        public double PayAmount { get; set; }
    }
}
