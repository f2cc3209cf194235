namespace BN_Base.Model.SellOut
{
    /// <summary>
    /// 销售项目
    /// </summary>
    public class ItemModel
    {
        /// <summary>
        /// id
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string name { get; set; }

    }

    /// <summary>
    /// 销售项目添加
    /// </summary>
    public class SellItemModel
    {
        public string id { get; set; }
        /// <summary>
        /// 项目ID
        /// </summary>
        public string itemId { get; set; }
        /// <summary>
        /// 项目名称
        /// </summary>
        public string itemName { get; set; }
        /// <summary>
        /// 项目类型
        /// </summary>
        public string typeName { get; set; }
        /// <summary>
        /// 项目类型binary_type=5，ID值20003投入类，20004产出类，20005其他类
        /// </summary>
        public int valueationType { get; set; }
        /// <summary>
        /// 限售数量
        /// </summary>
        public int limitNum { get; set; }
        /// <summary>
        /// 已销售数量
        /// </summary>
        public int saleNum { get; set; }
        /// <summary>
        /// 剩余数量
        /// </summary>
        public int surplusNum { get; set; }
    }
} 
