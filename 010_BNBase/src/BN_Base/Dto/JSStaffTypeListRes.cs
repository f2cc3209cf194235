/*
 * Wraps JSStaffTypeModel entries in a single list property named worktype.
 */
using BN_Base.Model.JsAssign;
using BDA01.Models;
using System.Collections.Generic;

namespace BN_Base.Dto
{
    public class JSStaffTypeListRes
    {
        public List<JSStaffTypeModel> worktype { get; set; }
    }
}
