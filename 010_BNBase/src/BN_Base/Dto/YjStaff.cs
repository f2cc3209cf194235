/*
 * Pairs a staff number and name with a ratio, mapped to camelCase JSON keys.
 */
using Newtonsoft.Json;

namespace BN_Base.Dto
{
    /// <summary>
    /// 业绩员工信息
    /// </summary>
    public class YjStaff
    {
        [JsonProperty("staffNo")]
        public string staffNo { get; set; }
        [JsonProperty("staffName")]
        public string staffName { get; set; }
        /// <summary>
        /// Stored as a double, and no range is checked here.
        /// </summary>
        [JsonProperty("amountRatio")]
        public double amountRatio { get; set; }
    }
}
