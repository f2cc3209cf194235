/*
 * Bundles four lists into one object: pay types, pay statuses, operation types and online
 * payments. Each list stays null until set.
 */
using BEA01.Models.ExceptPayTransaction;
using System.Collections.Generic;

namespace BEA01.Dto
{
    public class ExcpetPayRes
    {

		public List<PayTypeModel> payTypeList
		{
			get;
			set;
		}

		public List<PayStatusModel> statusList
		{
			get;
			set;
		}

		public List<OpTypeModel> opTypeList
		{
			get;
			set;
		}

		public List<OnlinePayModel> onlinePaymentList
		{
			get;
			set;
		}
    }
}
