namespace ProtoItem
{
    /// <summary>
    /// 按名称调用的应答: content 为结果的 JSON
    /// </summary>
    public class ResponseObj
    {
        public string content { get; set; }
    }

    /// <summary>
    /// 分类下的一个商品
    /// </summary>
    public class ListProductInfo
    {
        public string productID { get; set; }
        public string name { get; set; }
        public double price { get; set; }
        public string photos { get; set; }
        public string classID { get; set; }
        /// <summary>
        /// 是否横幅 (N: 商品)
        /// </summary>
        public string banner { get; set; }
        public string unit { get; set; }
        public double num { get; set; }
        public string descriptionHTML { get; set; }
        public string disable { get; set; }
        public double sales { get; set; }
        public string classNames { get; set; }
    }
}
