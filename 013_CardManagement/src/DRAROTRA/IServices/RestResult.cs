/*
 * Pairs a typed payload with an error flag and message text.
 */
namespace DRAROTRA.IServices
{
    /// <summary>
    /// 服务调用的结果: 失败时 HasError 与提示
    /// </summary>
    public class RestResult<T>
    {
        public bool HasError { get; set; }

        public string Message { get; set; }

        public T Data { get; set; }

        /// <summary>
        /// Returns Data as is, without checking HasError.
        /// </summary>
        public T GetRestResponseData()
        {
            return Data;
        }
    }
}
