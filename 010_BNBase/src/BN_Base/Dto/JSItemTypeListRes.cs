/*
 * Wraps ItemTypeModel entries in a single list property named typeList.
 */
using BN_Base.Model.JsAssign;
using System.Collections.Generic;

namespace BN_Base.Dto
{
    public class JSItemTypeListRes
    {
        public List<ItemTypeModel> typeList { get; set; }
    }
}
