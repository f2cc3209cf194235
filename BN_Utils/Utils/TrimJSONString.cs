namespace BN_Utils.Utils
{
    /// <summary>
    /// 读卡/扫码输入的清理
    /// </summary>
    public static class TrimJSONString
    {
        /// <summary>
        /// 去掉首尾空白及 trimChars 中的字符
        /// </summary>
        public static string MyTrim(string text, string trimChars)
        {
            return (text ?? string.Empty).Trim().Trim((trimChars ?? string.Empty).ToCharArray()).Trim();
        }
    }
}
