namespace BEA01.Dto.request
{
    /// <summary>
    /// One order detail line as sent by the client. num and price are double, so quantities may be
    /// fractional and amounts carry floating-point rounding.
    /// </summary>
    public class OrderItem
    {
        /// <summary>
        /// 订单详情表ID
        /// </summary>
        public string itemId { get; set; }
        /// <summary>
        /// 订单ID(订单表ID)
        /// </summary>
        public string orderId { get; set; }
        /// <summary>
        /// 订单状态(1开单,DEFAULT_ORDER.DEFAULT_ORDER) 1 开单
        /// </summary>
        public string status { get; set; }
        /// <summary>
        /// 台号
        /// </summary>
        public string cardId { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public double num { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        public double price { get; set; }
        /// <summary>
        /// 折扣类型(全部折扣;单独折扣)
        /// </summary>
        public string disType { get; set; }
        /// <summary>
        ///  折扣金额
        /// </summary>
        public double discAmount { get; set; }

        /// <summary>
        /// 单品单号
        /// 单品不传
        /// </summary>
        public string cardNo { get; set; }

        /// <summary>
        /// 货品名称
        /// 货品不传
        /// </summary>
        public string itemName { get; set; }
    }
}
