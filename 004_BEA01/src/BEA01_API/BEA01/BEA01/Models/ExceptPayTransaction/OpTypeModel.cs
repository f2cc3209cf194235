namespace BEA01.Models.ExceptPayTransaction
{
    /// <summary>
    /// 交易类型Model
    /// </summary>
    public class OpTypeModel
    {
        /// <summary>
        /// Id
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 标签
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// 标签值
        /// </summary>
        public string vals { get; set; }
        /// <summary>
        /// 标签Type
        /// </summary>
        public string type { get; set; }
    }
}
