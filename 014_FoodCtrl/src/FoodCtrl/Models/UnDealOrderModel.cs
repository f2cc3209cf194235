namespace FoodCtrl.Models
{
    public class UnDealOrderModel
    {
        /// <summary>
        /// id is what the finish command sends for each checked dish, read through Id.
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 包间号
        /// </summary>
        public string roomNo { get; set; }

        /// <summary>
        /// 可点项名称
        /// </summary>
        public string itemName { get; set; }

        /// <summary>
        /// 可点项编码
        /// </summary>
        public string deskNo { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public double num { get; set; }

        /// <summary>
        /// 等待时长
        /// </summary>
        public int waittime { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public string createtime { get; set; }

        /// <summary>
        /// 单位
        /// </summary>
        public string unit { get; set; }

        /// <summary>
        /// 记单员
        /// </summary>
        public string staffNo { get; set; }

        /// <summary>
        /// Id and id share one store, so writing either one changes both. Name and Title mirror
        /// roomNo and itemName and form the confirmation text.
        /// </summary>
        public string Id { get => id; set => id = value; }

        /// <summary>
        /// 是否勾选 (完成时处理勾选的菜品)
        /// </summary>
        public bool IsChecked { get; set; }

        /// <summary>
        /// 处理状态 (Deal 为已处理)
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// 包间号
        /// </summary>
        public string Name => roomNo;

        /// <summary>
        /// 菜品名称
        /// </summary>
        public string Title => itemName;
    }
}
