namespace MemberCtrl.Models
{
    /// <summary>
    /// 充值的一项扣款
    /// </summary>
    public class PayItems
    {
        public int PayType { get; set; }

        /// <summary>
        /// 金额 (分)
        /// </summary>
        public string Amount { get; set; }

        public string AuthCode { get; set; }

        /// <summary>
        /// 识别时间 (毫秒时间戳)
        /// </summary>
        public long RecogTime { get; set; }

        public bool IsCloseOutTradeNo { get; set; }
    }
}
