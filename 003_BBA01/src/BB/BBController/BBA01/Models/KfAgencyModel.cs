namespace BBA01.Models
{
    /// <summary>
    /// 客服公司结果对象
    /// </summary>
    public class KfAgencyModel
    {
        public string id { get; set; }
        public string name { get; set; }
    }
}
