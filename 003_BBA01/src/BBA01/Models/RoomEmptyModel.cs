/*
 * Room id and description; JSON key value fills vals, which room_desc re-exposes without being
 * serialized.
 */
using Newtonsoft.Json;

namespace BBA01.Models
{
    public class RoomEmptyModel
    {
        [JsonProperty("value")]
        public string vals { get; set; }
        /// <summary>
        /// 单房界面的写法: 房间说明 (value)
        /// </summary>
        [JsonIgnore]
        public string room_desc => vals;
        public string id { get; set; }
    }
}
