namespace FoodCtrl.Models
{
    public class UnDealOrderModel
    {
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
    }
}
