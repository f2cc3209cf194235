namespace BBA01.Models
{
    /// <summary>
    ///     房间日志模型
    /// </summary>
    public class KfRoomLogModel
    {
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
    }
}
