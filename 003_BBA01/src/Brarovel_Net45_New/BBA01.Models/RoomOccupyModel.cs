using Newtonsoft.Json;

namespace BBA01.Models
{
    public class RoomOccupyModel
    {
        public string id { get; set; }
        public string type_name { get; set; }
    }
}
