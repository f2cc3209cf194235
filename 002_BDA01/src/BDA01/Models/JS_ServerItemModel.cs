/*
 * Holds one service item's stored fields and exposes them again under read-only alias names, so
 * either naming reads the same values.
 */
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

        #region 显示用名称 (同一字段)
        /// <summary>
        /// Aliases have no setters and read their backing property on each access, so setting
        /// itemName changes both Item_Name and Ysb302.
        /// </summary>
        public string Item_Name => itemName;
        public double Item_Price => price;
        public int Item_Hours => times;
        public string Temp1 => pic_path;
        public string Ysb301 => item_id;
        public string Ysb302 => itemName;
        public string Ysb303 => typeId;
        /// <summary>
        /// The only alias that converts its value: times of 3 reads as "3".
        /// </summary>
        public string Ysb304 => times.ToString();
        public string Ysb305 => isAssign;
        public string Ysb306 => status;
        public string Ysb307 => pic_path;
        public string Ysb308 => add_times;
        #endregion
    }
}
