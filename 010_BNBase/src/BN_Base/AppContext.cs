namespace BN_Base
{
    /// <summary>
    /// 界面间共用的状态
    /// </summary>
    public static class AppContext
    {
        /// <summary>
        /// 记录查询的起始日期 (yyyy-MM-dd)
        /// </summary>
        public static string firstHeader { get; set; }
    }
}
