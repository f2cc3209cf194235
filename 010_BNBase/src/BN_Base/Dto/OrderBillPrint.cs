using System.Collections.Generic;

namespace BN_Base.Dto
{
    /// <summary>
    /// No member is initialized, so every list and dictionary is null until a caller sets it.
    /// Readers must check for null rather than expect an empty collection. enterTime and createTime
    /// are plain strings, so no date format is enforced here. The dictionary values are double and
    /// can carry rounding error. otherPay and onlineOtherPay are lists of dictionaries, so one kind
    /// can contribute several entries. Keys must be unique within each dictionary, and Add with a
    /// duplicate key throws.
    /// </summary>
    public class OrderBillPrint
    {
        /// <summary>
        /// 订单编号
        /// </summary>
        public string orderno { get; set; }
        /// <summary>
        /// 收银员编号
        /// </summary>
        public string operatorCode { get; set; }
        /// <summary>
        /// 收银机流水号
        /// </summary>
        public string orderSerialNo { get; set; }
        /// <summary>
        /// 收银员名称
        /// </summary>
        public string operatorName { get; set; }
        /// <summary>
        /// 主卡卡号
        /// </summary>
        public string fristCardNo { get; set; }
        /// <summary>
        /// 入场时间
        /// </summary>
        public string enterTime { get; set; }
        /// <summary>
        /// 结账时间
        /// </summary>
        public string createTime { get; set; }
        /// <summary>
        /// 消费数量
        /// </summary>
        public int orderCount { get; set; }
        /// <summary>
        /// 购买项目汇总
        /// </summary>
        public List<OrderItem> orderlist { get; set; }
        /// <summary>
        /// 汇总
        /// </summary>
        public OrderTotal ordertotal { get; set; }
        /// <summary>
        /// 合计信息
        /// </summary>
        public AllTotal allTotal { get; set; }
        /// <summary>
        /// 会员卡信息
        /// </summary>
        public List<MemberPay> membercard { get; set; }

        /// <summary>
        /// 线上支付信息
        /// </summary>
        public List<OnlinePayInfo> onlinePayInfo { get; set; }
        /// <summary>
        /// 刷卡登记
        /// </summary>
        public Dictionary<string, double> cardpay { get; set; }
        /// <summary>
        /// 支付宝--云平台
        /// </summary>
        public Dictionary<string, double> onlineAlipay { get; set; }
        /// <summary>
        /// 微信支付--云平台
        /// </summary>
        public Dictionary<string, double> onlineWechatpay { get; set; }
        /// <summary>
        /// 储值现金登记
        /// </summary>
        public Dictionary<string, double> cashpay { get; set; }
        /// <summary>
        /// 支付宝登记
        /// </summary>
        public Dictionary<string, double> alipay { get; set; }
        /// <summary>
        /// 微信登记
        /// </summary>
        public Dictionary<string, double> wechatpay { get; set; }
        /// <summary>
        /// 其他登记
        /// </summary>
        public List<Dictionary<string, double>> otherPay { get; set; }
        /// <summary>
        /// 储值卡金额（充值消费金额）
        /// </summary>
        public Dictionary<string, double> custpay { get; set; }
        /// <summary>
        /// 实名卡金额（充值消费金额）
        /// </summary>
        public Dictionary<string, double> idcardpay { get; set; }
        /// <summary>
        /// 线上登记
        /// </summary>
        public List<Dictionary<string, double>> onlineOtherPay{ get; set; }
        /// <summary>
        /// 挂账客户登记
        /// </summary>
        public List<CreditCust> creditCust { get; set; }
        /// <summary>
        /// 订单定金记录
        /// </summary>
        public List<DepositRecord> orderDepositRecords { get; set; }
        /// <summary>
        /// 订单表格备注信息
        /// </summary>
        public List<HardRemark> cardRemarkList { get; set; }


    }
}
