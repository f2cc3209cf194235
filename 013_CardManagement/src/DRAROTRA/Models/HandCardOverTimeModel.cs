/*
 * Carries one overtime row for a hand card: card number, holder name, type name, remark, an
 * overtime amount and a creation time. Each is a plain get/set field with no checks and no derived
 * values.
 */
namespace DRAROTRA.Models
{
    /// <summary>
    /// 手牌超时模型
    /// </summary>
    public class HandCardOverTimeModel
    {
        private string _cardno;
        private string _name;
        private string _typeName;
        private string _remark;
        /// <summary>
        /// Kept as a double, so fractional overtime values are held as given.
        /// </summary>
        private double _overtimes;
        /// <summary>
        /// Stored as text rather than a date type, so the format the caller supplies is kept
        /// unchanged.
        /// </summary>
        private string _createtime;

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

        public string typeName
        {
            get { return _typeName; }
            set { _typeName = value; }
        }

        public string remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        public double overtimes
        {
            get { return _overtimes; }
            set { _overtimes = value; }
        }

        public string createtime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }
    }
}
