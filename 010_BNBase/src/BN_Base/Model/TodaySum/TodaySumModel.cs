namespace BN_Base.Model.TodaySum
{
    /// <summary>
    /// A named count carrying its own background colour as text.
    /// </summary>
    public class TodaySumModel
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 数量统计
        /// </summary>
        public int num { get; set; }

        /// <summary>
        /// 背景颜色
        /// </summary>
        public string backcolor { get; set; }


    }
}
