namespace FoodCtrl.Models
{
    /// <summary>
    /// 未执行的呼叫列表
    /// </summary>
    public class UnDealCallModel
    {
        /// <summary>
        /// callId is the value sent when a call is completed, read through Id.
        /// </summary>
        public string callId { get; set; }

        /// <summary>
        /// 包间号
        /// </summary>
        public string roomNo { get; set; }

        /// <summary>
        /// 呼叫内容
        /// </summary>
        public string contName { get; set; }

        /// <summary>
        /// 等待时长
        /// </summary>
        public double waittime { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public string createtime { get; set; }

        /// <summary>
        /// 记单员
        /// </summary>
        public string  staffNo { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public double num { get; set; }


        /// <summary>
        /// Id and callId share one store, so writing either one changes both.
        /// </summary>
        public string Id { get => callId; set => callId = value; }

        /// <summary>
        /// 是否勾选 (完成时处理勾选的呼叫)
        /// </summary>
        public bool IsChecked { get; set; }

        /// <summary>
        /// 处理状态 (Deal 为已处理)
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// 包间号
        /// </summary>
        public string RoomNumber => roomNo;
    }
}
