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


        /// <summary>
        /// Both fields stay null.
        /// </summary>
        public PayTypeModel()
        {
        }

        /// <summary>
        /// text goes to vals and value goes to code, so name yields text and val yields value.
        /// </summary>
        public PayTypeModel(string text, string value)
        {
            this.vals = text;
            this.code = value;
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string name => this.vals;

        /// <summary>
        /// 代码
        /// </summary>
        public string val => this.code;
    }
}
