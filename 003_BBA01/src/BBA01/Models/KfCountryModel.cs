namespace BBA01.Models
{
	public class KfCountryModel
	{
		public string Id { get; set; }

		public string Name { get; set; }
		/// <summary>
		/// 登记界面的写法: 门店 (请求), 国籍编号 (Id)
		/// </summary>
		public string organno { get; set; }
		/// <summary>
		/// countryid is another name for Id; Json.NET reads and writes only Id.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public string countryid { get { return Id; } set { Id = value; } }
	}
}
