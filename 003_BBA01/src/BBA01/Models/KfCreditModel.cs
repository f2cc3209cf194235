/*
 * Holds a credit or agency record for JSON exchange. The JsonIgnore aliases read and write the
 * shown fields, so only the original names are written to JSON.
 */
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
		/// <summary>
		/// 开房入住: 查询条件与信用住客的协议
		/// </summary>
		[JsonIgnore]
		public string ItemName { get; set; }
		/// <summary>
		/// StaffId has its own storage, so it is not tied to staffId and is never serialized.
		/// </summary>
		[JsonIgnore]
		public string StaffId { get; set; }
		public string agencyType { get; set; }
		public string agencyNo { get; set; }
		[JsonIgnore]
		public string AgencyType { get => agencyType; set => agencyType = value; }
		[JsonIgnore]
		public string AgencyNo { get => agencyNo; set => agencyNo = value; }
		/// <summary>
		/// AgencyId and CreditNo both write Id, so setting one changes the other.
		/// </summary>
		[JsonIgnore]
		public string AgencyId { get => Id; set => Id = value; }
		[JsonIgnore]
		public string AgencyName { get => Name; set => Name = value; }
	}
}
