namespace BEA01.Models.ExceptPayTransaction
{
    /// <summary>
    /// 手机青岛付二维码得到的信息转化成Model
    /// </summary>
    public class OnlinePayModel
    {
        /// <summary>
        /// 订单Id
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 青岛支付类型
        /// </summary>
        public string payType { get; set; }
        /// <summary>
        /// 交易价格
        /// </summary>
        public double amount { get; set; }
        /// <summary>
        /// 交易状态
        /// </summary>
        public int status { get; set; }
        /// <summary>
        /// 交易类型
        /// </summary>
        public string opType { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// 外部订单号
        /// </summary>
        public string outTradeNo { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public string createtime { get; set; }
        /// <summary>
        /// 支付方式名称
        /// </summary>
        public string payTypeName{ get; set; }
        /// <summary>
        /// 交易类型
        /// </summary>
        public string typeName { get; set; }
        /// <summary>
        /// 订单状态
        /// </summary>
        public string statusName { get; set; }
        /// <summary>
        /// 交易类型名称
        /// </summary>
        public string opTypeName { get; set; }
    }
}
