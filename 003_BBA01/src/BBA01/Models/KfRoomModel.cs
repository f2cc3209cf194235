namespace BBA01.Models
{
    /// <summary>
    ///     客房模型
    /// </summary>
    public class KfRoomModel
    {
        /// <summary>
        /// String members stay null when unset.
        /// </summary>
        public string id { get; set; }

        /// <summary>
        ///     客房
        /// </summary>
        public string name { get; set; }

        /// <summary>
        ///     房间类型
        /// </summary>
        public string typeName { get; set; }

        /// <summary>
        ///     房间号
        /// </summary>
        public string roomNo { get; set; }

        /// <summary>
        ///     房间号别名
        /// </summary>
        public string roomNote { get; set; }

        /// <summary>
        ///     房号标识
        /// </summary>
        public string roomUid { get; set; }

        /// <summary>
        ///     门锁编号
        /// </summary>
        public string lockNo { get; set; }

        /// <summary>
        /// Being a long, this reads 0 when unset rather than null.
        /// </summary>
        public long dai { get; set; }
    }
}
