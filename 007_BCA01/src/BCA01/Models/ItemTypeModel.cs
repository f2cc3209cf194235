/*
 * Holds an item category's id and name for JSON and exposes them again through JsonIgnore aliases;
 * ItemId and ItemName write through, while ClassName and classID are read-only.
 */
using Newtonsoft.Json;

namespace BCA01.Models
{
    public class ItemTypeModel
    {
        public string id { get; set; }
        public string name { get; set; }

        [JsonIgnore]
        public string ItemId { get => this.id; set => this.id = value; }

        [JsonIgnore]
        public string ItemName { get => this.name; set => this.name = value; }

        [JsonIgnore]
        public string ClassName => this.name;

        [JsonIgnore]
        public string classID => this.id;

        /// <summary>
        /// 排列顺序
        /// </summary>
        public int Seq { get; set; }
    }
}
