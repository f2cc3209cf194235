/*
 * Holds a change reason. ChgReasonNo and ChgReasonExp alias Id and Cont and are skipped by JSON.
 */
using Newtonsoft.Json;
namespace BBA01.Models
{
	public class KfChgReasonModel
	{
		public string Id { get; set; }

		public string Type { get; set; }

		public string Cont { get; set; }
		[JsonIgnore]
		public string ChgReasonNo { get => Id; set => Id = value; }
		[JsonIgnore]
		public string ChgReasonExp { get => Cont; set => Cont = value; }
	}
}
