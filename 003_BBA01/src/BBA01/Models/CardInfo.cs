/*
 * Card record from JSON; the cardNo key fills cardno, other keys bind by name, and only times is
 * numeric.
 */
using Newtonsoft.Json;

namespace BBA01.Models
{
    public class CardInfo
    {
        [JsonProperty("cardNo")]
        public string cardno { get; set; }
        public string cardId { get; set; }
        public string name { get; set; }
        public string startTime { get; set; }
        public string staffNo { get; set; }
        public int times { get; set; }
        public string itemName { get; set; }
        public string leftTime { get; set; }
    }
}
