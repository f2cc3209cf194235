/*
 * Holds one hand card record as a plain data object. The lowercase properties are the stored
 * fields. CardId, CCode1, InTime and TotalAmount read those same fields back under other names and
 * have no setters, so they change whenever the stored value does. CStatusSel is the only member
 * that reaches outside the class: each time it is read, it turns the numeric status into a name
 * through a shared lookup table. The remaining auto-properties carry display and grouping values
 * that callers fill in, and nothing in this class computes them.
 */
namespace DRAROTRA.Models
{
    public class HandCardModel
    {
        private string _cardno;
        private string _name;
        private int _typeId;
        private int _id;
        private int _status;
        private int _sex;
        private string _createtime;
        private double _amount;
        private int _child;
        private string _remark;
        private int _stayFlg;

        public string cardno
        {
            get { return _cardno; }
            set { _cardno = value; }
        }

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public int typeId
        {
            get { return _typeId; }
            set { _typeId = value; }
        }

        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        public int sex
        {
            get { return _sex; }
            set { _sex = value; }
        }

        public string createtime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }

        public double amount
        {
            get { return _amount; }
            set { _amount = value; }
        }

        public int child
        {
            get { return _child; }
            set { _child = value; }
        }

        public string remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        public int stayFlg
        {
            get { return _stayFlg; }
            set { _stayFlg = value; }
        }

        /// <summary>
        /// 手牌号
        /// </summary>
        public string CardId
        {
            // Read-only alias of cardno, so it returns whatever card number was last set through
            // cardno.
            get { return _cardno; }
        }

        /// <summary>
        /// 状态编码（字典 D15）
        /// </summary>
        public string CCode1
        {
            // Converts the numeric status to text on each read, so a status of 3 yields "3". It
            // can only change by setting status.
            get { return _status.ToString(); }
        }

        /// <summary>
        /// 入场时间
        /// </summary>
        public string InTime
        {
            // Returns the stored creation time string exactly as given, with no parsing or
            // formatting.
            get { return _createtime; }
        }

        /// <summary>
        /// 消费金额
        /// </summary>
        public double TotalAmount
        {
            // Returns the same value as amount, with no setter.
            get { return _amount; }
        }

        /// <summary>
        /// 牌背颜色
        /// </summary>
        public string CardColor { get; set; }

        /// <summary>
        /// 状态名称（字典 D15）
        /// </summary>
        public string CStatusSel
        {
            // Looks the name up on every read, using the raw status value as the index into the
            // shared table. The result therefore follows the table's current contents and needs an
            // entry to exist for that status.
            get { return GlobalManager.HandCardStatus_company[_status]; }
        }

        /// <summary>
        /// 是否接近13小时
        /// </summary>
        public bool IsNear13 { get; set; }

        /// <summary>
        /// 班组编码
        /// </summary>
        public string BZCode { get; set; }

        /// <summary>
        /// 班组名称
        /// </summary>
        public string BZText { get; set; }
    }
}
