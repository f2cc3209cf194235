/*
 * Holds member card fields mapped one-to-one onto snake_case JSON keys through Newtonsoft
 * attributes.
 */
using Newtonsoft.Json;

namespace BN_Base.Dto
{
    /// <summary>
    /// 补录会员卡信息
    /// </summary>
    public class ReprintCardInfo
    {
        [JsonProperty("card_no")]
        public string card_no { get; set; }
        [JsonProperty("name")]
        public string name { get; set; }
        /// <summary>
        /// The money fields are typed as string, so callers must parse them before doing
        /// arithmetic.
        /// </summary>
        [JsonProperty("amount")]
        public string amount { get; set; }
        [JsonProperty("pay_amount")]
        public string pay_amount { get; set; }
        [JsonProperty("donation")]
        public string donation { get; set; }
        [JsonProperty("typename")]
        public string typename { get; set; }
    }
}
