namespace BN_Base.Services
{
    /// <summary>
    /// 服务调用的输出
    /// </summary>
    public static class ApiResponseOutput
    {
        /// <summary>
        /// 一次服务调用的结果: message 为空时成功, data 为返回的数据; 否则 message 为错误原因
        /// </summary>
        public class ServiceResult<T>
        {
            public string message { get; set; } = string.Empty;

            public T data { get; set; }
        }
    }
}
