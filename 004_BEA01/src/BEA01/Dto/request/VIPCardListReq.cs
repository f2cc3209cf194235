/*
 * Holds cardUid, cardno and phone strings, each null until set.
 */
namespace BEA01.Dto.request
{
	public class VIPCardListReq
	{
		public string cardUid
		{
			get;
			set;
		}
		public string cardno
		{
			get;
			set;
		}
		public string phone
		{
			get;
			set;
		}
		public VIPCardListReq()
		{
		}
	}
}
