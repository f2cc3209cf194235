namespace TakeOutCtrl.Dto
{
    /// <summary>
    /// 确认下单 (无手牌) 的请求: 单号与支付
    /// </summary>
    public class WmConfirmOrderReq
    {
        public string orderId { get; set; }

        public string payType { get; set; }

        /// <summary>
        /// Filled from TabModel.payAmount in ConfirmingOrderViewModel.
        /// </summary>
        public double payAmount { get; set; }
    }
}
