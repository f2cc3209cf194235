/*
 * Reply wrapper read by GetJsServiceItemList; its typeList property holds ItemModel entries.
 */
using System.Collections.Generic;
using BDA01.Models;

namespace BDA01.Dto
{
    public class JSItemListRes
    {
        public List<ItemModel> typeList { get; set; }
    }
}
