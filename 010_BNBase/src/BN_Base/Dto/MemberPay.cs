using System.Collections.Generic;

namespace BN_Base.Dto
{
    /// <summary>
    /// 会员支付
    /// </summary>
    public class MemberPay
    {
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string cardno { get; set; }

        /// <summary>
        /// 消费金额
        /// </summary>
        public double amount { get; set; }

        /// <summary>
        /// 余额
        /// </summary>
        public double balance { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string phone{get;set;}

        /// <summary>
        /// 会员扣钱后[剩余]VIP套餐信息
        /// </summary>
        public List<VipPkgInfos> pkgInfos { get; set; }

    }
}
