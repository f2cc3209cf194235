/*
 * Wraps MergeOrderModel records in orderinfo, which stays null until a caller sets it.
 */
using BEA01.Models.BillOperatorModel;
using System.Collections.Generic;

namespace BEA01.Dto
{
    public class MergeOrderRes
    {

		public List<MergeOrderModel> orderinfo
		{
			get;
			set;
		}
    }
}
