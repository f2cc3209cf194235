/*
 * Wraps CouponModel records in ticketlist, which stays null until a caller assigns it.
 */
using BEA01.Models.BillOperatorModel;
using System.Collections.Generic;

namespace BEA01.Dto
{
    public class ECoupListRes
    {
		public List<CouponModel> ticketlist
		{
			get;
			set;
		}

    }
}
