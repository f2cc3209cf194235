/*
 * Carries a card id and an isNoCard text flag, both null until set.
 */
namespace BEA01.Dto.request
{
	public class SendSmsVcodeReq
	{
		public string cardId
		{
			get;
			set;
		}
		public string isNoCard
		{
			get;
			set;
		}
		public SendSmsVcodeReq()
		{
		}
	}
}
