/*
 * Holds one deposit record as plain data with no checks: three auto-properties plus four
 * properties over private fields that only store and return what they are given.
 */
namespace BBA01.Models
{
    public class Depo
    {
        /// <summary>
        /// 押金记录号 / 入住房间号 / 付款类型 (1-3 可退)
        /// </summary>
        public string Id { get; set; }
        public string RId { get; set; }
        public int PayType { get; set; }
        /// <summary>
        /// These backing fields are independent of Id, RId and PayType, so setting PayType leaves
        /// payTypeName unchanged, and depoId need not match Id.
        /// </summary>
        private string _depoId;
        private string _cardno;
        private string _payTypeName;
        /// <summary>
        /// Stored as a double, so sums of amounts carry binary rounding; for example, 0.1 + 0.2
        /// does not equal exactly 0.3.
        /// </summary>
        private double _amount;
        public string depoId
        {
            get
            {
                return _depoId;
            }
            set
            {
                _depoId = value;
            }
        }
        public string cardno
        {
            get
            {
                return _cardno;
            }
            set
            {
                _cardno = value;
            }
        }
        public string payTypeName
        {
            get
            {
                return _payTypeName;
            }
            set
            {
                _payTypeName = value;
            }
        }
        public double amount
        {
            get
            {
                return _amount;
            }
            set
            {
                _amount = value;
            }
        }
    }
}
