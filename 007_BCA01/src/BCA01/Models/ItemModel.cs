/*
 * Holds one sellable item in the shape of its JSON payload, using the lower-case field names. It
 * adds JsonIgnore aliases so other code can read and write the same values under other names
 * without them being serialized twice.
 */
using Newtonsoft.Json;

namespace BCA01.Models
{
    public class ItemModel
    {
        public string id { get; set; }
        public string name { get; set; }
        public double price { get; set; }
        public string typeId { get; set; }
        public string unit { get; set; }
        public string pic_path { get; set; }
        /// <summary>
        /// 顾客是否可以邮购：0代表可以，1代表不可以
        /// </summary>
        public int server_type { get; set; }
        public int is_desk_no { get; set; }
        public string worker_type { get; set; }
        public string spec { get; set; }
        public long tagId { get; set; }
        public int sell_flg { get; set; }
        public int is_pack_ticket { get; set; }

        /// <summary>
        /// Each alias reads and writes its backing field directly, so setting ProductName changes
        /// name and what gets serialized.
        /// </summary>
        [JsonIgnore]
        public string ProductName { get => this.name; set => this.name = value; }

        [JsonIgnore]
        public string Unit { get => this.unit; set => this.unit = value; }

        [JsonIgnore]
        public string ProductImg { get => this.pic_path; set => this.pic_path = value; }

        [JsonIgnore]
        public double ProductPrice { get => this.price; set => this.price = value; }
    }
}
