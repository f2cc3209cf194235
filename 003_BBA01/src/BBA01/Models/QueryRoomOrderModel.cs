namespace BBA01.Models
{
    /// <summary>
    /// 房间订单 (排队) 行
    /// </summary>
    public class QueryRoomOrderModel
    {
        /// <summary>
        /// Every field is a string, so Flg must be compared as text ("0", "1", "2") rather than as
        /// a number.
        /// </summary>
        public string Id { get; set; }
        public string CardNo { get; set; }
        public string ItemName { get; set; }
        public string StaffNo { get; set; }
        public string PushNo { get; set; }
        /// <summary>
        /// 0 等待, 1 执行中, 2 完成
        /// </summary>
        public string Flg { get; set; }
    }
}
