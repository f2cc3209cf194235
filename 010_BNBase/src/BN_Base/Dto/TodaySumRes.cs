/*
 * Groups three TodaySumModel lists under JSON keys onCount, inCount and exitCount, and each list
 * stays null when its key is absent.
 */
using BN_Base.Model.TodaySum;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BN_Base.Dto
{
    public class TodaySumRes
    {
        [JsonProperty("onCount")]
        public List<TodaySumModel> onCount { get; set; }
        [JsonProperty("inCount")]
        public List<TodaySumModel> inCount { get; set; }
        [JsonProperty("exitCount")]
        public List<TodaySumModel> exitCount { get; set; }
    }
}
