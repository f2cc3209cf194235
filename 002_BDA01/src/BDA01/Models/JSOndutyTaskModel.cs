namespace BDA01.Models
{
    /// <summary>
    /// 客服 - 查看当前任务 - entity
    /// </summary>
    public class JSOndutyTaskModel
    {
        /// <summary>
        /// The id is a long here but a string in JSOnAssignModel, so the two can't be compared
        /// without conversion.
        /// </summary>
        private long _id;
        /// <summary>
        /// 任务id
        /// </summary>
        public long id { get; set; }

        private string _staffNo;
        /// <summary>
        /// 员工卡号
        /// </summary>
        public string staffNo { get; set; }

        private string _roomNo;
        /// <summary>
        /// 房间编号
        /// </summary>
        public string roomNo { get; set; }

        private string _cardno;
        /// <summary>
        /// 卡片编号
        /// </summary>
        public string cardno { get; set; }

        private string _itemName;
        /// <summary>
        /// 工项名称
        /// </summary>
        public string itemName { get; set; }

        private string _startTime;
        /// <summary>
        /// 开始时间
        /// </summary>
        public string startTime { get; set; }

        private string _endTime;
        /// <summary>
        /// 结束时间
        /// </summary>
        public string endTime { get; set; }

        private string _typename;
        /// <summary>
        /// 工种名称
        /// </summary>
        public string typename { get; set; }

        private string _pushNo;
        /// <summary>
        /// 任务分配人
        /// </summary>
        public string pushNo { get; set; }

        private int _status;
        /// <summary>
        /// 任务状态
        /// </summary>
        public int status { get; set; }

        private int _surplus;
        /// <summary>
        /// 剩余时间
        /// </summary>
        public int surplus { get; set; }

        private string _workTypeId;
        /// <summary>
        /// 工种id
        /// </summary>
        public string workTypeId { get; set; }

        #region 显示用名称 (同一字段)
        public string StaffNo => staffNo;
        public string RoomNo => roomNo;
        /// <summary>
        /// CardNo reads the lowercase "cardno" property, unlike JSOnAssignModel's "cardNo".
        /// </summary>
        public string CardNo => cardno;
        public string ItemName => itemName;
        public string TypeName => typename;
        /// <summary>
        /// Formatted with the current culture. For example, surplus 15 gives "15", and a negative
        /// value keeps its minus sign.
        /// </summary>
        public string LeftTime => surplus.ToString();
        /// <summary>
        /// String concatenation treats null as empty. So startTime "08:00" with a null endTime
        /// gives "08:00 - ", and both null give " - ".
        /// </summary>
        public string StartAndEndTime => startTime + " - " + endTime;
        public string EndTime => endTime;
        #endregion
    }
}
