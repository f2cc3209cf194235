namespace QUARARO.Models
{
    public class ItemTypeModel
    {
        public string id { get; set; }
        public string name { get; set; }
    }
}
