namespace BDA01.Models
{
    /// <summary>
    /// One work item with its type name, a count and a price. It has no display-name aliases.
    /// </summary>
    public class JsCanDoModel
    {
        private string _itemId;
        /// <summary>
        /// 工项编码
        /// </summary>
        public string itemId { get; set; }

        private string _name;
        /// <summary>
        /// 工项名称
        /// </summary>
        public string name { get; set; }

        private string _typeName;
        /// <summary>
        /// 工种名称
        /// </summary>
        public string typeName { get; set; }

        private long _times;
        /// <summary>
        /// 拥有该工项的员工
        /// </summary>
        public long times { get; set; }

        private double _price;
        /// <summary>
        /// 工资
        /// </summary>
        public double price { get; set; }
    }
}
