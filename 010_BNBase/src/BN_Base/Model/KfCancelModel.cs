namespace BN_Base.Model
{
    /// <summary>
    /// 客房撤单记录
    /// </summary>
    public class KfCancelModel
    {
        public string id { get; set; }

        /// <summary>
        /// 房间号
        /// </summary>
        public string roomNo { get; set; }

        /// <summary>
        /// 撤单时间
        /// </summary>
        public string cancelTime { get; set; }

        /// <summary>
        /// 操作员
        /// </summary>
        public string staffName { get; set; }
    }
}
