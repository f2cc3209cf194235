namespace BBA01.Models
{
    /// <summary>
    /// 房间费用明细
    /// </summary>
    public class RoomFeeModel
    {
        /// <summary>
        /// 费用名称
        /// </summary>
        public string feeName { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public double num { get; set; }
        /// <summary>
        /// 单价
        /// </summary>
        public double price { get; set; }
        /// <summary>
        /// 合计金额
        /// </summary>
        public double totalMoney { get { return num * price; } }
        /// <summary>
        /// createTime
        /// </summary>
        public string createTime { get; set; }
    }
}
