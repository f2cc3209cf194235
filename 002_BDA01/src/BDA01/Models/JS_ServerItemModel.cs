namespace BDA01.Models
{
    public class ServerItemModel
    {
        #region 属性
        public string item_id { get; set; }
        public string itemName { get; set; }
        public double price { get; set; }
        public int times { get; set; }
        public string typeId { get; set; }
        public string pic_path { get; set; }
        public string isAssign { get; set; }
        public string status { get; set; }
        public string add_times { get; set; }
        #endregion
    }
}
