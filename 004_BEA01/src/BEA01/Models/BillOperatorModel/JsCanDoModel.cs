namespace BEA01.Models.BillOperatorModel
{
    /// <summary>
    /// 计时可点项目
    /// </summary>
    public class JsCanDoModel
    {
        /// <summary>
        /// ID
        /// </summary>
        public string itemId { set; get; }

        /// <summary>
        /// 名称
        /// </summary>
        public string name { set; get; }

        /// <summary>
        /// 项目类型名称
        /// </summary>
        public string typeName { set; get; }

        /// <summary>
        /// 分钟数
        /// </summary>
        public long times { set; get; }

        /// <summary>
        /// 价格
        /// </summary>
        public double price { set; get; }
    }
}
