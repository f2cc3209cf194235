using System.Collections.Generic;

namespace BN_Base.Model
{
    /// <summary>
    /// 手牌押金记录
    /// </summary>
    public class HandDepositHisModel
    {
        /// <summary>
        /// 押金单号
        /// </summary>
        public string depoNo { get; set; }

        /// <summary>
        /// 交押金时间 (场次日期 yyyyMMdd)
        /// </summary>
        public string depoDate { get; set; }

        /// <summary>
        /// 手牌号
        /// </summary>
        public string cardNo { get; set; }

        /// <summary>
        /// 押金金额
        /// </summary>
        public decimal depoAmount { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// 机台号
        /// </summary>
        public string machineNo { get; set; }

        /// <summary>
        /// 客人编号 / 姓名
        /// </summary>
        public string UserId { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// 余额, 押金, 未退, 券, 合计, 差额, 现金 / 券补差, 存入币数
        /// </summary>
        public decimal Surplus { get; set; }
        public decimal CashPledge { get; set; }
        public decimal NotBackAmount { get; set; }
        public decimal CouponAmount { get; set; }
        public decimal AmountTotal { get; set; }
        public decimal errAmount { get; set; }
        public decimal CashBGAmount { get; set; }
        public decimal CouponBGAmount { get; set; }
        public decimal depoCoin { get; set; }

        /// <summary>
        /// 明细
        /// </summary>
        public string Details { get; set; }

        /// <summary>
        /// 付款方式列表
        /// </summary>
        public List<KfDepositPayListModel> PayList { get; set; }

        /// <summary>
        /// 服务端返回的原记录
        /// </summary>
        public HandDepositHisModel source { get; set; }
    }
}
