namespace BEA01.Common
{
    /// <summary>
    /// 结账的服务地址
    /// </summary>
    public static class CommomHelper
    {
        /// <summary>
        /// 结账服务的路径前缀
        /// </summary>
        public const string bea_url = "bea01";
    }
}
