/*
 * A static constructor registers a factory for IBAA00Service in the shared container, and
 * HostService looks up registered services in that same container.
 */
using BAA00.IServices;
using BAA00.Services;
using BN_Base.Ioc;

namespace BAA00_Shared
{
    /// <summary>
    /// 登录模块取得服务的入口
    /// </summary>
    public static class App
    {
        public static HostService My68HostService { get; } = new HostService();

        static App()
        {
            Container.Instance.Register<IBAA00Service>(() => new BAA00Service());
        }
    }

    public class HostService
    {
        /// <summary>
        /// 已注册的服务
        /// </summary>
        public T GetMybatisService<T>() where T : class
        {
            // IBAA00Service can only be resolved once App's static constructor has run, which
            // happens on first use of App, such as reading My68HostService.
            return Container.Instance.Resolve<T>();
        }
    }
}
