using BrivaLia.Model.JsAssign;
using System.Collections.Generic;

namespace BrivaLia.Dto
{
    public class JSItemTypeListRes
    {
        public List<ItemTypeModel> typeList { get; set; }
    }
}
