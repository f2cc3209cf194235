/*
 * Holds one staff member's detail record as a plain property bag with no logic; every field is a
 * string except the integers surplus and iswork, so callers must parse times and status codes
 * themselves.
 */
namespace BN_Base.Model.JsAssign
{
    /// <summary>
    /// 当前服务员详情实体层
    /// </summary>
    public class StaffDetailModel
    {
        /// <summary>
        /// 房号
        /// </summary>
        public string roomNo { get; set; }

        /// <summary>
        /// 工号
        /// </summary>
        public string staffNo { get; set; }

        public string code { get; set; }
        public string statusStr { get; set; }
        public string orderId { get; set; }
        public string workTypeName { get; set; }
        public string groupId { get; set; }
        public string typeName { get; set; }
        /// <summary>
        /// Six status values (statusStr, orderStatus, overStatus, punchStatus, workStatus, status)
        /// are kept as separate raw strings; nothing here relates or validates them.
        /// </summary>
        public string orderStatus { get; set; }
        public string remark { get; set; }


        public string hardCardId { get; set; }

        public string type { get; set; }
        public string roomId { get; set; }
        public string workTypes { get; set; }
        public string pushId { get; set; }
        public string overStatus { get; set; }
        public string punchStatus { get; set; }
        /// <summary>
        /// Times are stored as text and never parsed here, so their format and ordering against
        /// endTime are not checked.
        /// </summary>
        public string startTime { get; set; }
        public string id { get; set; }
        public string sexVal { get; set; }
        public string workStatus { get; set; }
        public string workTypeId { get; set; }
        /// <summary>
        /// 剩余房数
        /// </summary>
        public int surplus  { get; set; }
        /// <summary>
        /// 卡id
        /// </summary>
        public string cardno { get; set; }
     
        public string itemId { get; set; }
        public string groupName { get; set; }
        public string name { get; set; }
        public string endTime { get; set; }
        public string status { get; set; }
        public string groupStartTime { get; set; }

        public string groupEndTime { get; set; }

        /// <summary>
        /// This is an int rather than a bool, and it reads 0 when the source leaves it unset.
        /// </summary>
        public int iswork { get; set; }
    }


}
