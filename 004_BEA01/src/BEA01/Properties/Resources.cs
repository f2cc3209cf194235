namespace BEA01.Properties
{
    /// <summary>
    /// 结账的提示文字
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// 提示框标题
        /// </summary>
        public const string CM_001 = "提示";

        /// <summary>
        /// 组卡失败
        /// </summary>
        public const string CM_E0015 = "组卡失败";
    }
}
