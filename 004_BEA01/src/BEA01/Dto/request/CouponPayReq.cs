/*
 * Request type that adds a list of coupon entries to the inherited order fields.
 */
using BEA01.Models.BillOperatorModel;
using System.Collections.Generic;

namespace BEA01.Dto.request
{
    public class CouponPayReq:OrderBaseReq
    {
        //优惠券信息
        public List<CouponInfo> coupList { get; set; }
    }
}
