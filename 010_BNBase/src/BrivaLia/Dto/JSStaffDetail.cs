using BrivaLia.Model.JsAssign;
using System.Collections.Generic;

namespace BrivaLia.Dto
{
    public class JSStaffDetail
    {
        public StaffDetailModel staffInfo { get; set; }
        public List<OnServiceItemModel> itemList { get; set; }
        public List<ServerItemModel> serverItem { get; set; }
    }
}
