/*
 * Flat data holder with only auto-properties and no logic; createTime is a string rather than a
 * date type, so nothing here parses it.
 */
namespace BN_Base.Dto
{
	public class OpenRoomPrint
	{
		public string roomNo { get; set; }
		public int type { get; set; }
		public string planName { get; set; }
		public string cardNos { get; set; }
		public double openTimes { get; set; }
		public double amount { get; set; }
		public string operCode { get; set; }
		public string operName { get; set; }
		public string createTime { get; set; }
	}
}
