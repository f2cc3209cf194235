namespace BBA01.Models
{
	public class KfCreditModel
	{
		public string Id { get; set; }

		public string Name { get; set; }

		public string staffId { get; set; }

		public string staffNo { get; set; }

		public string staffName { get; set; }
	}
}
