namespace BEA01.Models.BillOperatorModel
{
    /// <summary>
    /// 合单的model
    /// </summary>
    public class MergeOrderModel
    {
        /// <summary>
        /// 项目ID
        /// </summary>
        public string itemId { get; set; }
        
        /// <summary>
        /// 项目名称
        /// </summary>

        public string itemName { get; set; }

        /// <summary>
        /// 单价
        /// </summary>

        public double price { get; set; }

        /// <summary>
        /// 总数量
        /// </summary>

        public double sumNum { get; set; }
        /// <summary>
        /// 折扣价格
        /// </summary>

        public double sumDiscAmt { get; set; }
        /// <summary>
        /// 总金额
        /// </summary>
        public double sumAmt { get; set; }
        /// <summary>
        /// 实际金额
        /// </summary>

        public double realAmt { set; get; }

    }
}
