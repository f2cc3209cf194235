/*
 * Flat data record for one waiting entry, holding order, staff, room, card, item and push
 * identifiers as strings plus numeric type, work type and two wait-time counts, with no logic.
 */
namespace BBA01.Models
{
    public class JSOnWaitingModel
    {
        public string orderId { get; set; }
        public int type { get; set; }
        public string typename { get; set; }
        public string staffNo { get; set; }
        public string roomNo { get; set; }
        public string cardNo { get; set; }
        public long workType { get; set; }
        public int waitTime { get; set; }
        public int needwaitTime { get; set; }
        public string itemName { get; set; }
        public string pushName { get; set; }
        public string pushNo { get; set; }
    }
}
