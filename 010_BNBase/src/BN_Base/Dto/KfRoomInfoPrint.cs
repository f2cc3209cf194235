/*
 * Plain data holders with no logic. A room record carries scalar fields plus two nested lists, one
 * of person entries and one of payment entries, so one object holds all related rows.
 */
using System.Collections.Generic;

namespace BN_Base.Dto
{
	public class KfRoomInfoPrint
	{
		public string roomNo { get; set; }
		public string roomType { get; set; }
		public double roomPrice { get; set; }
		public int days { get; set; }
		public string srcName { get; set; }
		public string entryTime { get; set; }
		public string expectTime { get; set; }
		public string remark { get; set; }

		/// <summary>
		/// Neither list is initialized here, so both stay null until a caller assigns them.
		/// </summary>
		public List<KfRoomCustInfoPrint> custInfo { get; set; }
		public List<KfRoomDepositPrint> depositInfo { get; set; }
	}

	public class KfRoomCustInfoPrint
	{
		public string custName { get; set; }
		public string cardNo { get; set; }
		public string idType { get; set; }
		public string idNo { get; set; }
	}

	public class KfRoomDepositPrint
	{
		public string payName { get; set; }
		public double payAmount { get; set; }
	}
}
