namespace BEA01.Models.ExceptPayTransaction
{
    /// <summary>
    /// 支付方式Model
    /// </summary>
    public class PayTypeModel
    {
        /// <summary>
        /// 标签编码
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// 标签值
        /// </summary>
        public string vals { get; set; }
    }
}
