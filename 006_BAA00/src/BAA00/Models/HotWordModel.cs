namespace BAA00.Models
{
    /// <summary>
    /// 热词
    /// </summary>
    public class HotWordModel
    {
        public string WORD { get; set; }
    }
}
