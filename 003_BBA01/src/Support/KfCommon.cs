namespace BBA01
{
    /// <summary>
    /// 日期显示
    /// </summary>
    public static class LangTran
    {
        /// <summary>
        /// Shared date display for views. The result comes straight from CommonUtils.SvrFormat
        /// without further change.
        /// </summary>
        public static string dt(string time)
        {
            return CommonUtils.SvrFormat(time);
        }
    }

    /// <summary>
    /// 客房界面的公共状态
    /// </summary>
    public static class CommVariable
    {
        /// <summary>
        /// 组团选房模式: "check" 时在住房间全部选中
        /// </summary>
        public static string string_KfModel = "";
    }
}
