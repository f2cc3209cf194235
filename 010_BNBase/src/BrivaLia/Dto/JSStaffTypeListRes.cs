using BN_Base.Model.JsAssign;
using System.Collections.Generic;

namespace BN_Base.Dto
{
    public class JSStaffTypeListRes
    {
        public List<JSStaffTypeModel> worktype { get; set; }
    }
}
