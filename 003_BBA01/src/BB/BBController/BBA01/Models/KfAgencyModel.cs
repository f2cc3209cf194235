using Newtonsoft.Json;
namespace BBA01.Models
{
    /// <summary>
    /// 客服公司结果对象
    /// </summary>
    public class KfAgencyModel
    {
        public string id { get; set; }
        public string name { get; set; }
        [JsonIgnore]
        public string InteNo { get => id; set => id = value; }
        [JsonIgnore]
        public string InteName { get => name; set => name = value; }
    }
}
