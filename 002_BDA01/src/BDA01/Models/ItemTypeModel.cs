namespace BDA01.Models
{
    /// <summary>
    /// One work type as an id and name pair, with no display aliases.
    /// </summary>
    public class ItemTypeModel
    {
        private string _id;
        /// <summary>
        /// 工种id
        /// </summary>
        public string id { get; set; }

        private string _name;
        /// <summary>
        /// 工项名称
        /// </summary>
        public string name { get; set; }
    }
}
