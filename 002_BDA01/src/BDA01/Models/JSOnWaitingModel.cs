/*
 * Holds one waiting-queue entry as a mutable bean. Each lowercase property wraps a private backing
 * field, and the region below re-exposes those same fields under display names. A few independent
 * properties are filled in at assignment time. Nothing is validated or computed on set. The only
 * derived values are the two colour strings, which are recomputed from waitTime and needwaitTime
 * on every read.
 */
using BN_Utils;

namespace BDA01.Models
{
    public class JSOnWaitingModel
    {
        private string _orderId;
        public string orderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }
        private string _type;
        public string type
        {
            get { return _type; }
            set { _type = value; }
        }
        private string _typename;
        public string typename
        {
            get { return _typename; }
            set { _typename = value; }
        }

        private string _staffNo;
        public string staffNo
        {
            get { return _staffNo; }
            set { _staffNo = value; }
        }

        private string _roomNo;
        public string roomNo
        {
            get { return _roomNo; }
            set { _roomNo = value; }
        }

        private string _cardNo;
        public string cardNo
        {
            get { return _cardNo; }
            set { _cardNo = value; }
        }

        private string _workType;
        public string workType
        {
            get { return _workType; }
            set { _workType = value; }
        }

        private string _workTypeName;
        public string workTypeName
        {
            get { return _workTypeName; }
            set { _workTypeName = value; }
        }

        /// <summary>
        /// Elapsed wait: HaveWaitingTime reads it, and it is compared with needwaitTime to pick the
        /// colours.
        /// </summary>
        private int _waitTime;
        public int waitTime
        {
            get { return _waitTime; }
            set { _waitTime = value; }
        }

        /// <summary>
        /// Required wait: both NeedWaitingTime and WaitingTime return this value, widened from int
        /// to double.
        /// </summary>
        private int _needwaitTime;
        public int needwaitTime
        {
            get { return _needwaitTime; }
            set { _needwaitTime = value; }
        }

        private string _itemId;
        public string itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }
        private string _itemName;
        public string itemName
        {
            get { return _itemName; }
            set { _itemName = value; }
        }

        private string _pushName;
        public string pushName
        {
            get { return _pushName; }
            set { _pushName = value; }
        }
        
        private string _pushNo;
        public string pushNo
        {
            get { return _pushNo; }
            set { _pushNo = value; }
        }

        private int _sex;
        public int sex
        {
            get { return _sex; }
            set { _sex = value; }
        }

        private string _createTime;
        public string createTime
        {
            get { return _createTime; }
            set { _createTime = value; }
        }

        #region 显示用名称 (同一字段) 与队列
        /// <summary>
        /// Each getter here reads its lowercase property live and none has a setter, so setting
        /// staffNo changes ServerNo, ServerStaffNo, ServerStaffId and StaffNo at once.
        /// </summary>
        public string ID => orderId;
        public string RoomNo => roomNo;
        public string RoomCode => roomNo;
        public string ServerNo => staffNo;
        public string ServerStaffNo => staffNo;
        public string ServerStaffId => staffNo;
        public int ServerStaffSex => sex;
        public string ItemId => itemId;
        public string StaffNo => staffNo;
        public string CardNo => cardNo;
        public string ItemName => itemName;
        public string ServiceType => workTypeName;
        public string PushNo => pushNo;
        public string CreateTime => createTime;
        public int Sex => sex;
        public double NeedWaitingTime => needwaitTime;
        public double WaitingTime => needwaitTime;
        public double HaveWaitingTime => waitTime;

        /// <summary>
        /// 分配时一并提交的: 钟工姓名、门店、预约时间、数量、备注、任务状态 (1 等候中)
        /// </summary>
        public string ServerStaffName { get; set; }
        /// <summary>
        /// Unlike the getters above, these are independent auto-properties with their own storage,
        /// not tied to any lowercase field.
        /// </summary>
        public string HotelId { get; set; }
        public string SetTime { get; set; }
        /// <summary>
        /// Defaults to 1, so an entry carries a quantity even if the caller never sets it.
        /// </summary>
        public int Num { get; set; } = 1;
        public string Remark { get; set; }
        /// <summary>
        /// Not initialised, so it stays 0 until a caller sets it, rather than the waiting value 1
        /// named in the summary above.
        /// </summary>
        public int TaskStatus { get; set; }

        /// <summary>
        /// 队列中的次序 (小的在前)
        /// </summary>
        public int JsonIndex { get; set; }

        /// <summary>
        /// 仍在等候
        /// </summary>
        public bool IsEnable { get; set; } = true;

        /// <summary>
        /// 已等够需等的时间: 标红
        /// </summary>
        public string BackColor => waitTime >= needwaitTime ? "#FFFFCDD2" : "#FFFFFFFF";

        /// <summary>
        /// Uses the same test as BackColor. With waitTime 20 and needwaitTime 15 it gives dark red
        /// text on a light red background, and with 10 and 15 it gives black on white. With both
        /// left at 0 the entry already counts as due, because 0 &gt;= 0.
        /// </summary>
        public string ForeColor => waitTime >= needwaitTime ? "#FFD32F2F" : "#FF000000";
        #endregion
    }
}
