/*
 * Groups one StaffDetailModel with two lists, OnServiceItemModel entries under itemList and
 * ServerItemModel entries under serverItem.
 */
using BN_Base.Model.JsAssign;
using BDA01.Models;
using System.Collections.Generic;

namespace BN_Base.Dto
{
    public class JSStaffDetail
    {
        public StaffDetailModel staffInfo { get; set; }
        public List<OnServiceItemModel> itemList { get; set; }
        public List<ServerItemModel> serverItem { get; set; }
    }
}
