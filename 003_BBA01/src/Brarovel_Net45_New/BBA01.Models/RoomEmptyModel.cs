using Newtonsoft.Json;

namespace BBA01.Models
{
    public class RoomEmptyModel
    {
        [JsonProperty("value")]
        public string vals { get; set; }
        public string id { get; set; }
    }
}
