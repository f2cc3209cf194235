namespace BN_Utils.HttpConnect
{
    /// <summary>
    /// 一次请求的结果
    /// </summary>
    public class HttpResult
    {
        public bool success { get; set; }

        /// <summary>
        /// 失败原因
        /// </summary>
        public string msg { get; set; }

        /// <summary>
        /// 失败的代码
        /// </summary>
        public string errorCode { get; set; }

        /// <summary>
        /// 返回的数据 (JSON)
        /// </summary>
        public string value { get; set; }
    }
}
