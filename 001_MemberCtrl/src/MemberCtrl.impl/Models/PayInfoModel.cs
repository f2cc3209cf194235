namespace MemberCtrl.Models
{
    public class PayInfoModel
    {
        public string payName { get; set; }
        public string typeName { get; set; } 
        public double payAmount { get; set; }
        public string payType { get; set; }
        public string outTradeNo { get; set; } //第三方支付订单号
        public string terminalTrace { get; set; } //系统交易流水号
        public string authOperator { get; set; } //操作员
    }
}
