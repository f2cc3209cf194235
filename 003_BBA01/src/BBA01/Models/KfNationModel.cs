namespace BBA01.Models
{
    /// <summary>
    ///     民族模型
    /// </summary>
    public class KfNationModel
    {
        public string id { get; set; }

        public string name { get; set; }
        /// <summary>
        /// 登记界面的写法: 门店 (请求), 民族编号 (id), 民族名 (name)
        /// </summary>
        public string organno { get; set; }
        /// <summary>
        /// nationno and nationname are JsonIgnore aliases of id and name, so the JSON carries only
        /// id, name and organno.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string nationno { get { return id; } set { id = value; } }
        [Newtonsoft.Json.JsonIgnore]
        public string nationname { get { return name; } set { name = value; } }
    }
}
