namespace BEA01.Models.ExceptPayTransaction
{
    /// <summary>
    /// 订单状态Model
    /// </summary>
    public class PayStatusModel
    {
        /// <summary>
        /// Id
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 标签编码
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// 标签值
        /// </summary>
        public string vals { get; set; }
        /// <summary>
        /// 标签类型
        /// </summary>
        public string type { get; set; }


        /// <summary>
        /// All fields stay null.
        /// </summary>
        public PayStatusModel()
        {
        }

        /// <summary>
        /// text goes to vals and value goes to code, so name returns text and val returns value. id
        /// and type stay null.
        /// </summary>
        public PayStatusModel(string text, string value)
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
