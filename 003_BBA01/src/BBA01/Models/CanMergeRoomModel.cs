/*
 * Room record for merge candidates, read and written with Newtonsoft.Json through its lower-case
 * fields. The capitalized properties marked JsonIgnore share storage with those fields, so a
 * change through either name changes both. The two filter flags have their own storage and are
 * serialized.
 */
using Newtonsoft.Json;
namespace BBA01.Models
{
    public class CanMergeRoomModel
    {
        public string groupRoom { get; set; }
        public string houseName { get; set; }
        public string roomNo { get; set; }
        public string statusStr { get; set; }
        public string floorName { get; set; }
        public string roomId { get; set; }
        public string roomName { get; set; }
        public string groupKey { get; set; }

        public int status { get; set; }
        /// <summary>
        /// 被并房号 / 并入房号
        /// </summary>
        [JsonIgnore]
        public string BeRoomNo { get => roomNo; set => roomNo = value; }
        /// <summary>
        /// Reads and writes groupRoom directly, so it stays in sync with it.
        /// </summary>
        [JsonIgnore]
        public string DirectRoomNo { get => groupRoom; set => groupRoom = value; }
        [JsonIgnore]
        public string GroupKey { get => groupKey; set => groupKey = value; }
        /// <summary>
        /// 房号查找命中
        /// </summary>
        public bool BeRoomIsFiltered { get; set; }
        public bool DirectRoomIsFiltered { get; set; }
    }
}
