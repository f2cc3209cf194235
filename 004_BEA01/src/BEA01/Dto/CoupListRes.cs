/*
 * Wraps a list of CouponModel entries in the single property couplist, which stays null until
 * assigned.
 */
using BEA01.Models.BillOperatorModel;
using System.Collections.Generic;

namespace BEA01.Dto
{
    public class CoupListRes
    {
        /// <summary>
        /// 优惠信息
        /// </summary>
        public List<CouponModel> couplist { set; get; }
    }
}
