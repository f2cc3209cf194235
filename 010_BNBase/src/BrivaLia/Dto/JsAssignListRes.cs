using BrivaLia.Model;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BrivaLia.Dto
{
    public class JsAssignListRes
    {
        public List<JsAssignModel> assignList { get; set; }
    }
}
