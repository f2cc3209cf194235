namespace BBA01.Models
{
	public class KfComeTypeModel
	{
		public string Id { get; set; }

		public string srcName { get; set; }

		public int typeSum { get; set; }

		public int Type { get; set; }

		public string Dist { get; set; }
	}
}
