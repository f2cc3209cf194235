/*
 * Wraps JsAssignModel entries in a single list property named assignList.
 */
using BN_Base.Model;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BN_Base.Dto
{
    public class JsAssignListRes
    {
        public List<JsAssignModel> assignList { get; set; }
    }
}
