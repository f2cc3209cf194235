/*
 * Reply wrapper read by GetStaffItemList; itemList holds the JsCanDoModel entries.
 */
using System.Collections.Generic;
using BDA01.Models;

namespace BDA01.Dto
{
    public class JsCanDoRes
    {
        public List<JsCanDoModel> itemList { get; set; }
    }
}
