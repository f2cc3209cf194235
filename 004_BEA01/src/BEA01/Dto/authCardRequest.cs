/*
 * Defines the request and reply shapes for member card verification through authCard: an empty
 * authcode asks for an SMS code, while a filled one is checked. The reply's RetCode distinguishes
 * success "00000", a wrong code "00001" and a server refusal "99999".
 */
using System.Collections.Generic;

namespace BEA01.Dto
{
    /// <summary>
    /// 会员卡验证: cdno 卡号, authcode 验证码 (空时发送短信), flag 无卡标记
    /// </summary>
    public class authCardRequest
    {
        public string cdno { get; set; }
        public string authcode { get; set; }
        public string flag { get; set; }
        public string return_coupon_info { get; set; }
    }

    /// <summary>
    /// 会员卡验证的结果: RetCode "00000" 成功
    /// </summary>
    public class authCardResponse
    {
        public string RetCode { get; set; }
        public string ErrMsg { get; set; }
        /// <summary>
        /// Holds the serialized SMS reply, or the accepted code after a check.
        /// </summary>
        public string rawData { get; set; }
        public authCardResult Response { get; set; }
    }

    public class authCardResult
    {
        public string memid { get; set; }
        /// <summary>
        /// Starts as an empty list, so readers need no null check unless it is reassigned.
        /// </summary>
        public List<CouponInfo> coupon_info { get; set; } = new List<CouponInfo>();
    }
}
