/*
 * Response body carrying the list of staff who can do a service item.
 */
using System.Collections.Generic;
using BN_Base.Model.JsAssign;

namespace BN_Base.Dto
{
    /// <summary>
    /// 可做该项目的技师
    /// </summary>
    public class CanDoStaffListRes
    {
        public List<StaffDetailModel> staffList { get; set; }
    }
}
