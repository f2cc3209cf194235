/*
 * Reply wrapper read by GetJsServiceItemTypeList; typeList holds the ItemTypeModel entries.
 */
using System.Collections.Generic;
using BDA01.Models;

namespace BDA01.Dto
{
    public class JSItemTypeListRes
    {
        public List<ItemTypeModel> typeList { get; set; }
    }
}
