/*
 * Carries one area record for JSON exchange. areacode and areaname are lowercase aliases over
 * areaId and areaName, and they are skipped by JSON so each value is written only once.
 */
namespace BBA01.Models
{
	public class KfAreaModel
	{
		public int level { get; set; }

		public string parentId { get; set; }

		public string areaName { get; set; }

		public string areaId { get; set; }
		/// <summary>
		/// 登记界面的写法: 门店 (请求), 地区编号 (areaId; 请求时为上级), 地区名
		/// </summary>
		public string hospno { get; set; }
		[Newtonsoft.Json.JsonIgnore]
		public string areacode { get { return areaId; } set { areaId = value; } }
		[Newtonsoft.Json.JsonIgnore]
		public string areaname { get { return areaName; } set { areaName = value; } }
	}
}
