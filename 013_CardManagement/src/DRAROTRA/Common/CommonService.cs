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
    }
}
