namespace BBA01.ViewModels.KfMode
{
    /// <summary>
    /// Plain data holder with no checks: entry and expected checkout times are kept as strings, so
    /// any format passes, and status is a bare int whose values are not defined here. Renaming a
    /// property changes any serialized key.
    /// </summary>
    public class KfInUseModel
    {
        /// <summary>
        /// 房間識別碼
        /// </summary>
        public string roomId { get; set; }

        /// <summary>
        /// 房戶唯一識別碼
        /// </summary>
        public string roomUid { get; set; }

        /// <summary>
        /// 分組碼
        /// </summary>
        public string groupKey { get; set; }

        /// <summary>
        /// 分組房間帶號碼
        /// </summary>
        public string groupRoom { get; set; }

        /// <summary>
        /// 房號
        /// </summary>
        public string roomNo { get; set; }

        /// <summary>
        /// 入住時間
        /// </summary>
        public string entryTime { get; set; }

        /// <summary>
        /// 樓層名稱
        /// </summary>
        public string floorName { get; set; }

        /// <summary>
        /// 棟別
        /// </summary>
        public string houseName { get; set; }

        /// <summary>
        /// 狀態
        /// </summary>
        public int status { get; set; }

        /// <summary>
        /// 客戶
        /// </summary>
        public string custName { get; set; }

        /// <summary>
        /// 預期退房時間
        /// </summary>
        public string expectTime { get; set; }
    }
}
