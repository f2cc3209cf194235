namespace BBA01.Models
{
    /// <summary>
    ///     民族模型
    /// </summary>
    public class KfNationModel
    {
        public string id { get; set; }

        public string name { get; set; }
    }
}
