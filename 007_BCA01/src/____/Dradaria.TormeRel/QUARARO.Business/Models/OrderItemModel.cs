namespace QUARARO.Models
{
    public class OrderItemModel
    {
        public string item_id { get; set; }
        public string itemname { get; set; }
        public double num { get; set; }
        public int orderStatus { get; set; }
        public double price { get; set; }
        /// <summary>
        /// 顾客是否可以邮购：0代表可以，1代表不可以
        /// </summary>
        public int server_type { get; set; }
        public string id { get; set; }
        public string areaName { get; set; }
        public string staffCode { get; set; }
        public string staffNo { get; set; }
        public string staffId { get; set; }
        public string staffName { get; set; }
        public int is_pack_ticket { get; set; }
        public string pushNo { get; set; }
    }
}
