/*
 * Describes a staff checkout print job: a header carrying staff, room and card numbers plus a
 * surplus count, and a list of StaffItemPrint lines. Each line is deserialized from its own JSON
 * object inside printlist.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BN_Base.Dto
{
    /// <summary>
    /// 员工结单打印退铺退条用
    /// </summary>
    public class StaffEndServerPrint
    {
        [JsonProperty("staffNo")]
        public string staffNo { get; set; }
        [JsonProperty("roomNo")]
        public string roomNo { get; set; }
        [JsonProperty("cardNo")]
        public string cardNo { get; set; }
        [JsonProperty("surplus")]
        public int surplus { get; set; }
        /// <summary>
        /// Stays null when the JSON omits printlist, so check it before iterating.
        /// </summary>
        [JsonProperty("printlist")]
        public List<StaffItemPrint> printlist { get; set; }
    }
    /// <summary>
    /// 员工结单项目
    /// </summary>
    public class StaffItemPrint
    {
        [JsonProperty("itemName")]
        public string itemName { get; set; }
        [JsonProperty("assignType")]
        public string assignType { get; set; }
        /// <summary>
        /// price, num and amount are read independently, and nothing here makes amount equal price
        /// times num.
        /// </summary>
        [JsonProperty("price")]
        public double price { get; set; }
        [JsonProperty("num")]
        public double num { get; set; }
        [JsonProperty("amount")]
        public double amount { get; set; }
        /// <summary>
        /// Start and end times stay raw strings, with no date parsing.
        /// </summary>
        [JsonProperty("startTime")]
        public string startTime { get; set; }
        [JsonProperty("endTime")]
        public string endTime { get; set; }
    }
}
