/*
 * Acts as a service locator: a shared instance maps interface types to factories. Resolve calls
 * the factory on every request, so whether instances are shared depends on the factory.
 */
using System;
using System.Collections.Concurrent;
using BN_Base.IServices;

namespace BN_Base.Ioc
{
    /// <summary>
    /// 服务容器: 按接口取得服务
    /// </summary>
    public class Container
    {
        public static Container Instance { get; } = new Container();

        private readonly ConcurrentDictionary<Type, Func<object>> factories = new ConcurrentDictionary<Type, Func<object>>();

        public Container()
        {
            this.Register<IBNBaseService>(() => new IServices.BNBaseService.BNBaseService());
        }

        public void Register<T>(Func<T> factory) where T : class
        {
            // Registering the same type again replaces the earlier factory, including the default
            // one for IBNBaseService.
            this.factories[typeof(T)] = factory;
        }

        public T Resolve<T>() where T : class
        {
            if (!this.factories.TryGetValue(typeof(T), out Func<object> factory))
            {
                throw new InvalidOperationException("未注册的服务: " + typeof(T).FullName);
            }
            return (T)factory();
        }
    }
}
