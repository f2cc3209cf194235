namespace BBA01.Models
{
    /// <summary>
    ///     房间日志模型
    /// </summary>
    public class KfRoomLogModel
    {
        /// <summary>
        /// The '@' on operator escapes the keyword, and Json.NET writes it as "operator".
        /// </summary>
        public string id { get; set; }

        /// <summary>
        ///     事件
        /// </summary>
        public string eventName { get; set; }

        /// <summary>
        ///     日期
        /// </summary>
        public string createtime { get; set; }

        /// <summary>
        ///     操作人
        /// </summary>
        public string @operator { get; set; }

        /// <summary>
        ///     备注
        /// </summary>
        public string eventParamRemark { get; set; }

        public string authName { get; set; }
        public string RoomId { get; set; }
        public string OperId { get; set; }
        /// <summary>
        /// OperTime is 12 digits without seconds or 14 digits with them.
        /// </summary>
        public string AuthId { get; set; }
        /// <summary>
        /// 操作记录类型
        /// </summary>
        public string RecordType { get; set; }
        /// <summary>
        /// 操作时间 yyyyMMddHHmm[ss]
        /// </summary>
        public string OperTime { get; set; }
    }
}
