namespace BDA01.Methods
{
    /// <summary>
    /// 排钟按钮的颜色
    /// </summary>
    public static class ColorTypeName
    {
        /// <summary>
        /// 未选中
        /// </summary>
        public const string WriteColor2 = "#FFFFFFFF";

        /// <summary>
        /// 选中
        /// </summary>
        public const string SelectColor = "#FFB3E5FC";
    }
}
