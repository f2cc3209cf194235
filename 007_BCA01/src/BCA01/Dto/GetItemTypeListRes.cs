/*
 * Response wrapper carrying the item type list from bca01/getitemtypelist.
 */
using BCA01.Models;
using System.Collections.Generic;

namespace BCA01.Dto
{
    public class GetItemTypeListRes
    {
        public System.Collections.Generic.List<Models.ItemTypeModel> typeList { get; set; }
    }
}
