using BrivaLia.Model.JsAssign;
using System.Collections.Generic;

namespace BrivaLia.Dto
{
    public class JSItemListRes
    {
        public List<ItemModel> typeList { get; set; }
    }
}
