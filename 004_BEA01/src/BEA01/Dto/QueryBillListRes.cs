/*
 * Holds a list of OrderInfoModel entries in the single property orderinfo, null until set.
 */
using BEA01.Models.QueryBillOrder;
using System.Collections.Generic;

namespace BEA01.Dto
{
    public class QueryBillListRes
    {

        public List<OrderInfoModel> orderinfo { set; get; }
    }
}
