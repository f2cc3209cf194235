/*
 * Holds one of a staff member's service records for today. Each lowercase property wraps a private
 * backing field, and the display region maps those fields to the names the views use.
 * ServerStaffID, ServerStaffName, the Assign properties and Remark are separate auto-properties
 * with no lowercase counterpart, so they stay null unless set directly.
 */
using BN_Utils;

namespace BDA01.Models
{
    public class JSStaffTodayAmountModel
    {
        private static JSStaffTodayAmountModel _JSStaffTodayAmountModel;

        private string _orderId;
        public string orderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }

        private string _staffNo;
        public string staffNo
        {
            get { return _staffNo; }
            set { _staffNo = value; }
        }

        private string _typeVal;
        public string typeVal
        {
            get { return _typeVal; }
            set { _typeVal = value; }
        }

        private string _roomNo;
        public string roomNo
        {
            get { return _roomNo; }
            set { _roomNo = value; }
        }

        private string _cardno;
        public string cardno
        {
            get { return _cardno; }
            set { _cardno = value; }
        }

        private string _itemName;
        public string itemName
        {
            get { return _itemName; }
            set { _itemName = value; }
        }

        private string _startTime;
        public string startTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        private string _endTime;
        public string endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        private int _serverTime;
        public int serverTime
        {
            get { return _serverTime; }
            set { _serverTime = value; }
        }

        private double _price;
        public double price
        {
            get { return _price; }
            set { _price = value; }
        }
        
        private int _settFlg;
        public int settFlg
        {
            get { return _settFlg; }
            set { _settFlg = value; }
        }

        private int _num;
        public int num
        {
            get { return _num; }
            set { _num = value; }
        }

        #region 显示用名称 (同一字段)
        public string RoomNo => roomNo;
        /// <summary>
        /// Reads the lowercase cardno field, spelled differently from the waiting model's cardNo.
        /// </summary>
        public string CardNo => cardno;
        public string TypeName => typeVal;
        public string ItemName => itemName;
        /// <summary>
        /// Only a settFlg of exactly 1 shows as settled. The default 0, and any other value, show
        /// as unsettled.
        /// </summary>
        public string IsPaySettlement => settFlg == 1 ? "已结算" : "未结算";
        public int Num => num;
        /// <summary>
        /// SetTime and OutTime rename startTime and endTime, passing the stored strings through
        /// without parsing.
        /// </summary>
        public string SetTime => startTime;
        public string OutTime => endTime;
        /// <summary>
        /// Converts the int to text on every read, so a serverTime of 45 gives "45".
        /// </summary>
        public string ServiceTime => serverTime.ToString();
        public string ServerStaffNo => staffNo;
        public string ServerStaffID { get; set; }
        public string ServerStaffName { get; set; }
        public string AssignStaffID { get; set; }
        public string AssignStaffNo { get; set; }
        public string AssignStaffName { get; set; }
        public string Remark { get; set; }
        #endregion
    }
}
