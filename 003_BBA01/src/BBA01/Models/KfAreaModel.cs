namespace BBA01.Models
{
	public class KfAreaModel
	{
		public int level { get; set; }

		public string parentId { get; set; }

		public string areaName { get; set; }

		public string areaId { get; set; }
	}
}
