using System;

namespace MemberCtrl.Utils
{
    /// <summary>
    /// 支付授权
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// 扣款方式: 银行卡, 微信, 支付宝, 会员卡, 银联, 第三方付款码, 券, 线上
        /// </summary>
        public enum Enum_AuthStatus
        {
            YHK = 11,
            WX = 12,
            ALIPAY = 13,
            MEMBERCARD = 14,
            UNIONPAY = 16,
            THIRDPAYCODE = 17,
            COUPONS = 18,
            ONLINE = 19
        }

        /// <summary>
        /// Unix 时间戳 (毫秒)
        /// </summary>
        public static long DateTimeToUnixTimestampMsec(DateTime time)
        {
            return (long)(time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
        }
    }
}
