namespace BEA01.Iservices
{
    /// <summary>
    /// 结账各界面的请求类型与状态
    /// </summary>
    public static class Enums
    {
        /// <summary>
        /// 确认开单的校验: 单的类型
        /// </summary>
        public class CheckValidOrderType
        {
            public string OrderId { get; set; }
        }

        /// <summary>
        /// 账单列表中的单: 正常, 空 (没有单)
        /// </summary>
        public enum OrderStatus
        {
            Normal,
            Empty
        }

        /// <summary>
        /// 账单的状态 (OrderInfoDetail.status)
        /// </summary>
        public enum OrderStatus_MEMU_SERVICE_TRADE_PARKING_ORDER
        {
            WaitPaying = 0,
            Paid = 1
        }

        public enum RefundStatus_MEMU_SERVICE_TRADE_PARKING_ORDER
        {
            None = 0,
            Refunded = 2
        }

        public enum OrderType_MEMU_SERVICE_TRADE_PARKING_ORDER
        {
            Bill = 0,
            StopBill = 2
        }

        public enum OrderType_BN_PAAS
        {
            Bill = 0,
            CheckBill = 1
        }

        /// <summary>
        /// 收费方式 (设定 MichargingType): 1 收银台
        /// </summary>
        public enum MenuServiceTradeParkingPayType
        {
            Desk = 1,
            BN = 2
        }

        /// <summary>
        /// 账单明细行: 项目, 优惠券, 线上支付
        /// </summary>
        public enum ServiceType_MEMU_SERVICE_TRADE_PARKING_ORDER
        {
            CostDetail = 1,
            Coupon = 2,
            OnlinePay = 3
        }
    }
}
