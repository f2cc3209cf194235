/*
 * Carries a list of OrderItemModel entries in the single property itemlist, null until set.
 */
using BEA01.Models.BillOperatorModel;
using System.Collections.Generic;

namespace BEA01.Dto
{
    public class ReTransferRes
    {
        public List<OrderItemModel> itemlist { set; get; }
    }
}
