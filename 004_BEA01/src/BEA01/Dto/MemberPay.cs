/*
 * Carries a card number, a phone number, an amount and a balance as settable fields, with no
 * validation.
 */
namespace BEA01.Dto
{
    public class MemberPay
    {
		public string cardno
		{
			get;
			set;
		}

		public double amount
		{
			get;
			set;
		}

		public double balance
		{
			get;
			set;
		}

		public string phone
		{
			get;
			set;
		}

	}
}
