/*
 * Holds a coupon name and integer count, mapped to JSON keys couponName and num.
 */
using Newtonsoft.Json;

namespace BN_Base.Dto
{
    /// <summary>
    /// 会员赠送消费券
    /// </summary>
    public class MemberGiveCoupon
    {
        [JsonProperty("couponName")]
        public string couponName { get; set; }
        [JsonProperty("num")]
        public int num { get; set; }
    }
}
