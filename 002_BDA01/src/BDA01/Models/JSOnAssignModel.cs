/*
 * Holds one assigned task record as plain settable properties, and adds a second set of read-only
 * properties that expose some of the same values under display names. The display properties have
 * no storage of their own and read the matching property on every access, so they always show the
 * latest assigned value.
 */
namespace BDA01.Models
{
    public class JSOnAssignModel
    {
        private string _id;
        /// <summary>
        /// 任务id
        /// </summary>
        public string id { get; set; }

        private string _roomNo;
        /// <summary>
        /// 房间编号
        /// </summary>
        public string roomNo { get; set; }

        private string _cardNo;
        /// <summary>
        /// 卡片编号
        /// </summary>
        public string cardNo { get; set; }

        private string _staffNo;
        /// <summary>
        /// 员工卡号
        /// </summary>
        public string staffNo { get; set; }

        private string _itemName;
        /// <summary>
        /// 工项名
        /// </summary>
        public string itemName { get; set; }

        private int _assignTime;
        /// <summary>
        /// 分配时间(分钟)
        /// </summary>
        public int assignTime { get; set; }

        private string _pushName;
        /// <summary>
        /// 分配人姓名
        /// </summary>
        public string pushName { get; set; }

        private string _pushNo;
        /// <summary>
        /// 分配人
        /// </summary>
        public string pushNo { get; set; }

        private string _typename;
        /// <summary>
        /// 工种名称
        /// </summary>
        public string typename { get; set; }

        private string _status;
        /// <summary>
        /// 任务状态
        /// </summary>
        public string status { get; set; }

        /// <summary>
        /// Kept as text, so no date parsing or formatting happens here; InTime passes this string
        /// on unchanged.
        /// </summary>
        private string _createTime;
        /// <summary>
        /// 产生时间
        /// </summary>
        public string createTime { get; set; }

        private string _workTypeId;
        /// <summary>
        ///  工种id
        /// </summary>
        public string workTypeId { get; set; }


        #region 显示用名称 (同一字段)
        /// <summary>
        /// Each alias below has a getter only, so it cannot be assigned, and it returns null
        /// whenever the property it mirrors is null.
        /// </summary>
        public string RequestRoomNo => roomNo;
        public string StaffNo => staffNo;
        public string ItemName => itemName;
        /// <summary>
        /// Reads typename, the work type name, not workTypeId.
        /// </summary>
        public string ServiceType => typename;
        public string PushNo => pushNo;
        public string InTime => createTime;
        #endregion
    }
}
