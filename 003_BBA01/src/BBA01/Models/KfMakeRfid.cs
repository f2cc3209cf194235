namespace BBA01.Models
{
    /// <summary>
    /// 房卡: 房间, 到期时间, 类型 (1 新卡 2 修改), 卡号
    /// </summary>
    public class KfMakeRfid
    {
        public string RoomId { get; set; }
        public string EndTime { get; set; }
        /// <summary>
        /// 1 issues a new card and 2 changes an existing one. EndTime is kept as a string.
        /// </summary>
        public int AlixType { get; set; }
        public string RfidNo { get; set; }
    }
}
