namespace FoodCtrl.Models
{
    /// <summary>
    /// One served line. RoomNo, ServeTime and MealQuantity only mirror the lowercase fields.
    /// ContentType and DetailContentType are set on their own and are not worked out from type.
    /// </summary>
    public class DealOrderModel
    {
        /// <summary>
        /// 房间号
        /// </summary>
        public string roomNo { get; set; }

        /// <summary>
        /// 类型：1，送餐，2,送厅控，3,首问
        /// </summary>
        public int type { get; set; }

        /// <summary>
        ///  送达时间
        /// </summary>
        public string serveTime { get; set; }

        /// <summary>
        /// 菜品名字
        /// </summary>
        public string itemName { get; set; }

        /// <summary>
        /// 执行时长
        /// </summary>
        public long waittime { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public double num { get; set; }

        /// <summary>
        /// 送菜人
        /// </summary>
        public string serveManNo { get; set; }



        /// <summary>
        /// These have no setters; change roomNo, serveTime or num to change them.
        /// </summary>
        public string RoomNo => roomNo;

        public string ServeTime => serveTime;

        /// <summary>
        /// 数量
        /// </summary>
        public double MealQuantity => num;

        /// <summary>
        /// 类别 (图标颜色)
        /// </summary>
        public OrderItemType ContentType { get; set; }

        /// <summary>
        /// 明细类别 (图标)
        /// </summary>
        public OrderItemType DetailContentType { get; set; }
    }
}
