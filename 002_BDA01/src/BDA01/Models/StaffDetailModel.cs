namespace BDA01.Models
{
    /// <summary>
    /// Flat record for one staff assignment row. Every member is a string except surplus, iswork
    /// and purOverStatus, which are int and read as 0 when never set. Times such as startTime,
    /// endTime, groupStartTime and groupEndTime are kept as text, so no format or order between
    /// them is checked here. Pairs such as status and statusStr, overStatus and purOverStatus, and
    /// punchStatus and realPunchStatus are separate fields, and setting one never changes the
    /// other.
    /// </summary>
    public class StaffDetailModel
    {
        /// <summary>
        /// This is the only writable store for the staff code. The read-only Code at the end of the
        /// class just returns it, so both always give the same value, including null. The two names
        /// differ only by case.
        /// </summary>
        public string code { get; set; }
        /// <summary>
        ///  状态名称
        /// </summary>
        public string statusStr { get; set; }
        /// <summary>
        ///  单据ID
        /// </summary>
        public string orderId { get; set; }
        /// <summary>
        ///  服务类型
        /// </summary>
        public string workTypeName { get; set; }
        /// <summary>
        ///  计上服务组ID
        /// </summary>
        public string groupId { get; set; }
        /// <summary>
        ///  计上项目类别名称
        /// </summary>
        public string typeName { get; set; }
        /// <summary>
        ///  订单支付状态
        /// </summary>
        public string orderStatus { get; set; }
        /// <summary>
        ///  备注
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        ///  卡号
        /// </summary>
        public string hardCardId { get; set; }
        /// <summary>
        ///  计上项目类别
        /// </summary>
        public string type { get; set; }
        /// <summary>
        ///  房间ID
        /// </summary>
        public string roomId { get; set; }
        /// <summary>
        ///  服务类型
        /// </summary>
        public string workTypes { get; set; }
        /// <summary>
        ///  排钟推送ID
        /// </summary>
        public string pushId { get; set; }
        /// <summary>
        ///  服务状态
        /// </summary>
        public string overStatus { get; set; }
        /// <summary>
        ///  打卡状态
        /// </summary>
        public string punchStatus { get; set; }


        /// <summary>
        ///  开始时间
        /// </summary>
        public string startTime { get; set; }
        /// <summary>
        ///  ID
        /// </summary>
        public string id { get; set; }
        /// <summary>
        ///  性别
        /// </summary>
        public string sexVal { get; set; }
        /// <summary>
        ///  服务时间状态
        /// </summary>
        public string workStatus { get; set; }
        /// <summary>
        ///  服务类型ID
        /// </summary>
        public string workTypeId { get; set; }
        /// <summary>
        ///  师傅工号
        /// </summary>
        public string staffNo { get; set; }
        /// <summary>
        ///  房间编号
        /// </summary>
        public string roomNo { get; set; }
        /// <summary>
        /// 	剩餘時間
        /// </summary>
        public int surplus { get; set; }
        /// <summary>
        ///  会员卡号
        /// </summary>
        public string cardno { get; set; }
        /// <summary>
        ///  计上明细ID
        /// </summary>
        public string itemId { get; set; }
        /// <summary>
        ///  服务组名称
        /// </summary>
        public string groupName { get; set; }
        /// <summary>
        ///  师傅名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        ///  结束时间
        /// </summary>
        public string endTime { get; set; }
        /// <summary>
        ///  师傅状态
        /// </summary>
        public string status { get; set; }
        /// <summary>
        ///  服务组开始时间
        /// </summary>
        public string groupStartTime { get; set; }
        /// <summary>
        ///  服务组结束时间
        /// </summary>
        public string groupEndTime { get; set; }
        /// <summary>
        ///  打卡状态
        /// </summary>
        public string realPunchStatus { get; set; }
        /// <summary>
        ///  服务状态
        /// </summary>
        public int iswork { get; set; }
        /// <summary>
        ///  服务状态
        /// </summary>
        public int purOverStatus { get; set; }
        /// <summary>
        ///  排钟号
        /// </summary>
        public string pushNo { get; set; }

        /// <summary>
        /// 师傅编码 (code)
        /// </summary>
        public string Code => code;
    }
}
