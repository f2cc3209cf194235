/*
 * JSON record pairing string code and name with integer id and overtimes values.
 */
using Newtonsoft.Json;

namespace BBA01.Models
{
   public class RoomOverTimeModel
    {
        public string code { get; set; }
        public string name { get; set; }
        public int id { get; set; }
        public int overtimes { get; set; }
    }
}
