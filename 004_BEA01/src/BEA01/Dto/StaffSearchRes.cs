/*
 * Wraps a list of StaffSearchModel entries in the single property stafflist, which stays null
 * until assigned.
 */
using BEA01.Models.BillOperatorModel;
using System.Collections.Generic;

namespace BEA01.Dto
{
    public class StaffSearchRes
    {
        /// <summary>
        /// 员工列表
        /// </summary>
        public List<StaffSearchModel> stafflist { set; get; }
    }
}
