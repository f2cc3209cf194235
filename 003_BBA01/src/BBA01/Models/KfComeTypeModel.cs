/*
 * Holds an order type. OrderTypeNo and OrderTypeExp alias Id and srcName and are kept out of JSON
 * so each value is written only once.
 */
using Newtonsoft.Json;
namespace BBA01.Models
{
	public class KfComeTypeModel
	{
		public string Id { get; set; }

		public string srcName { get; set; }

		public int typeSum { get; set; }

		public int Type { get; set; }

		public string Dist { get; set; }
		[JsonIgnore]
		public string OrderTypeNo { get => Id; set => Id = value; }
		[JsonIgnore]
		public string OrderTypeExp { get => srcName; set => srcName = value; }
	}
}
