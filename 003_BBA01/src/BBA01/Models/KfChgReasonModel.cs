namespace BBA01.Models
{
	public class KfChgReasonModel
	{
		public string Id { get; set; }

		public string Type { get; set; }

		public string Cont { get; set; }
	}
}
