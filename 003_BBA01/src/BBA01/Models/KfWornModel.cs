namespace BBA01.Models
{
    /// <summary>
    /// 客房提醒 (维修工单等) 类型
    /// </summary>
    public class KfWornModel
    {
        /// <summary>
        /// Plain carrier with no defaults, so all three values may be null.
        /// </summary>
        public string Id { get; set; }
        public string Code { get; set; }
        public string Cont { get; set; }
    }
}
