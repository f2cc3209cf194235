/*
 * Holds a customer's identity and contact details as plain strings, including card type and
 * number, birthday, and an address split into province, city and district.
 */
namespace BBA01.Models
{
	public class KfCustInfoModel
	{
		public string idenId { get; set; }

		public string ethnic { get; set; }

		public string address { get; set; }

		public string nation { get; set; }

		public string City { get; set; }

		public string province { get; set; }

		public string phone { get; set; }

		public string district { get; set; }

		public string Name { get; set; }

		public string cardType { get; set; }

		public string cardno { get; set; }

		public string Sex { get; set; }

		public string birthday { get; set; }
	}
}
