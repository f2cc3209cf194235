/*
 * Plain JSON record: id, name and two sum fields kept as strings, not numbers.
 */
using Newtonsoft.Json;

namespace BBA01.Models
{
    public class RoomFloorModel
    {
        public string id { get; set; }
        public string name { get; set; }
        public string roomUseSum { get; set; }
        public string roomAllSum { get; set; }
    }
}
