/*
 * Reply wrapper read by GetAssignList, carrying the JSOnAssignModel entries in assignList.
 */
using System.Collections.Generic;
using BDA01.Models;

namespace BDA01.Dto
{
    public class JSOnAssignListRes
    {
        public List<JSOnAssignModel> assignList { get; set; }
    }
}
