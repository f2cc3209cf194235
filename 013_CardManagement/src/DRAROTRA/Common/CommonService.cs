namespace DRAROTRA
{
    /// <summary>
    /// 提交到服务器的请求
    /// </summary>
    public static class CommonService
    {
        /// <summary>
        /// 新的请求 (msg 为准备时的问题, 无则为空)
        /// </summary>
        public static T GetSubmitRegModel<T>(out string msg) where T : new()
        {
            msg = string.Empty;
            return new T();
        }

        /// <summary>
        /// 扫到的条码中的卡号
        /// </summary>
        public static string GetCardNo(char[] barCode)
        {
            return new string(barCode).Trim();
        }
    }
}
