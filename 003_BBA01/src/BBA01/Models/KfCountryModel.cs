namespace BBA01.Models
{
	public class KfCountryModel
	{
		public string Id { get; set; }

		public string Name { get; set; }
	}
}
