using BrivaLia.Model.JsAssign;
using System.Collections.Generic;

namespace BrivaLia.Dto
{
    public class JSStaffTypeListRes
    {
        public List<JSStaffTypeModel> worktype { get; set; }
    }
}
