/*
 * Id and type_name from JSON; RoomOccName mirrors type_name, and JsonIgnore keeps it out of
 * output.
 */
using Newtonsoft.Json;

namespace BBA01.Models
{
    public class RoomOccupyModel
    {
        public string id { get; set; }
        public string type_name { get; set; }
        /// <summary>
        /// 单房界面的写法: 占用名称 (type_name)
        /// </summary>
        [JsonIgnore]
        public string RoomOccName => type_name;
    }
}
