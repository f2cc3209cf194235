namespace DRAROTRA.Models
{
    /// <summary>
    /// 手牌卡额度使用明细 模型
    /// </summary>
    public class HandCardExcessModel
    {

        /// <summary>
        /// 卡号
        /// </summary>
        public string cardno { get; set; }

        /// <summary>
        /// 额度类型
        /// </summary>
        public string typeName { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 额度数量（分钟数 次数 金额）
        /// </summary>
        public double amount { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public string createtime { get; set; }
    }
}
