/*
 * Carries one payment's details as string properties only, with no validation or logic; amounts,
 * balance and times are text that readers must parse, and any unset field is null.
 */
namespace BEA01.Dto.request
{
	public class PayInfo
	{
		public string payType
		{
			get;
			set;
		}
		public string payName
		{
			get;
			set;
		}
		public string typeName
		{
			get;
			set;
		}
		public string payAmount
		{
			get;
			set;
		}
		public string coupId
		{
			get;
			set;
		}
		public string num
		{
			get;
			set;
		}
		public string amount
		{
			get;
			set;
		}
		public string terminalTime
		{
			get;
			set;
		}
		public string outTradeNo
		{
			get;
			set;
		}
		public string terminalTrace
		{
			get;
			set;
		}
		public string cardId
		{
			get;
			set;
		}
		public string cardType
		{
			get;
			set;
		}
		public string AvailableBalance
		{
			get;
			set;
		}
		public string NoMemberCardPay
		{
			get;
			set;
		}
		/// <summary>
		/// Sets nothing, so every property starts null.
		/// </summary>
		public PayInfo()
		{
		}
	}
}
