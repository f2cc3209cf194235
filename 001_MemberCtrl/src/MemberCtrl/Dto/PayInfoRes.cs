using Newtonsoft.Json;

namespace MemberCtrl.Dto
{
    /// <summary>
    /// 售卡/充值的支付信息 (cashier/sellcard, cashier/sellrechgcard 的返回; 也是一笔支付的回显)
    /// </summary>
    public class PayInfoRes
    {
        /// <summary>
        /// 支付方式
        /// </summary>
        public int PayType { get; set; }

        /// <summary>
        /// 支付名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 支付金额
        /// </summary>
        public double Amount { get; set; }

        /// <summary>
        /// 付款码
        /// </summary>
        public string Auth_Code { get; set; }

        /// <summary>
        /// 关联订单号
        /// </summary>
        public string RelationOrderId { get; set; }

        /// <summary>
        /// 关联交易号
        /// </summary>
        public string RelationTradeId { get; set; }

        /// <summary>
        /// 充值金额
        /// </summary>
        public decimal recharge { get; set; }

        /// <summary>
        /// 赠送金额
        /// </summary>
        public decimal got { get; set; }

        /// <summary>
        /// 额外赠送
        /// </summary>
        public decimal Extra { get; set; }
    }
}
