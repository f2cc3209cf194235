using Newtonsoft.Json;
namespace BBA01.Models
{
	public class KfCreditModel
	{
		public string Id { get; set; }

		public string Name { get; set; }

		public string staffId { get; set; }

		public string staffNo { get; set; }

		public string staffName { get; set; }
		[JsonIgnore]
		public string CreditNo { get => Id; set => Id = value; }
		[JsonIgnore]
		public string CreditName { get => Name; set => Name = value; }
		public string InteNo { get; set; }
		public string InteName { get; set; }
	}
}
