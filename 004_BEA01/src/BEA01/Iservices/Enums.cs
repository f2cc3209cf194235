namespace BEA01.Iservices
{
    /// <summary>
    /// 结账各界面的请求类型与状态
    /// </summary>
    public static class Enums
    {
        /// <summary>
        /// 确认开单的校验: 单的类型
        /// </summary>
        public class CheckValidOrderType
        {
            public string OrderId { get; set; }
        }
    }
}
