namespace BDA01.Models
{
    /// <summary>
    /// Plain data holder with no logic or checks, so any property may be null. Ids stay as text,
    /// and order_status and statusName share a summary. Price is a double, so summed prices can
    /// pick up binary rounding, while times holds the remaining count as a whole number.
    /// </summary>
    public class OnServiceItemModel
    {
        #region 属性
        /// <summary>
        /// 编号
        /// </summary>
        public string orderId { get; set; }

        /// <summary>
        /// 项目编号
        /// </summary>
        public string item_id { get; set; }

        /// <summary>
        /// 类型编号
        /// </summary>
        public string type_id { get; set; }

        /// <summary>
        /// 房间编号
        /// </summary>
        public string room_id { get; set; }

        /// <summary>
        /// 卡序列号
        /// </summary>
        public string hard_card_id { get; set; }

        /// <summary>
        /// 项目名称
        /// </summary>
        public string itemName { get; set; }

        /// <summary>
        /// 项目类型
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        public string order_status { get; set; }

        /// <summary>
        /// 启用状态
        /// </summary>
        public string status { get; set; }

        /// <summary>
        /// 工号
        /// </summary>
        public string staff_id { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        public string statusName { get; set; }

        /// <summary>
        /// 项目价格
        /// </summary>
        public double price { get; set; }

        /// <summary>
        /// 项目单位
        /// </summary>
        public string unit { get; set; }

        /// <summary>
        /// 剩余数量
        /// </summary>
        public int times { get; set; }
        #endregion
    }
}
