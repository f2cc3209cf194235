/*
 * Process-wide holder of local services: the static Instance is created once and keeps a single
 * BNPrintService for its lifetime.
 */
namespace BN_Base
{
    /// <summary>
    /// 本机的服务
    /// </summary>
    public class ServiceProvider
    {
        public static ServiceProvider Instance { get; } = new ServiceProvider();

        /// <summary>
        /// 本机打印服务
        /// </summary>
        public BNPrintService BNPrintService { get; } = new BNPrintService();
    }
}
