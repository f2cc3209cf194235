/*
 * Agency result record whose serialized shape is id, name, agencyType and area, because every
 * capitalized property is JsonIgnore. InteNo and AgencyId both use id, and InteName and AgencyName
 * both use name, so writing one overwrites the other. AgencyType and AgencyArea use agencyType and
 * area. ItemName, StaffId, RuleId and AgencyState have their own storage and are never serialized.
 */
using Newtonsoft.Json;
namespace BBA01.Models
{
    /// <summary>
    /// 客服公司结果对象
    /// </summary>
    public class KfAgencyModel
    {
        public string id { get; set; }
        public string name { get; set; }
        [JsonIgnore]
        public string InteNo { get => id; set => id = value; }
        [JsonIgnore]
        public string InteName { get => name; set => name = value; }
        /// <summary>
        /// 开房入住: 查询条件与协议客户的类型、地区
        /// </summary>
        [JsonIgnore]
        public string ItemName { get; set; }
        [JsonIgnore]
        public string StaffId { get; set; }
        [JsonIgnore]
        public string RuleId { get; set; }
        [JsonIgnore]
        public int AgencyState { get; set; }
        public string agencyType { get; set; }
        public string area { get; set; }
        [JsonIgnore]
        public string AgencyType { get => agencyType; set => agencyType = value; }
        [JsonIgnore]
        public string AgencyArea { get => area; set => area = value; }
        [JsonIgnore]
        public string AgencyId { get => id; set => id = value; }
        [JsonIgnore]
        public string AgencyName { get => name; set => name = value; }
    }
}
