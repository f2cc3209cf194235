/*
 * Wraps CreditModel records in creditCustList, which stays null until a caller assigns it.
 */
using BEA01.Models.CreditPay;
using System.Collections.Generic;

namespace BEA01.Dto
{
    public class GetCreditListRes
	{

		public List<CreditModel> creditCustList
		{
			get;
			set;
		}

	}
}
