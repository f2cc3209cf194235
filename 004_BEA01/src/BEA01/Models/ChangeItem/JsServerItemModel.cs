/*
 * Plain data holder for one service item, with price as a double, times as an int and the isAssign
 * and status flags as strings.
 */
namespace BEA01.Models.ChangeItem
{
    public  class JsServerItemModel
    {
        public string item_id { get; set; }
        public string itemName { get; set; }
        public double price { get; set; }
        public int times { get; set; }
        public string typeId { get; set; }
        public string pic_path { get; set; }
        public string isAssign { get; set; }
        public string status { get; set; }
    }
}
