/*
 * Creates an implementation of T found by reflection in an already loaded assembly with the given
 * simple name.
 */
using System;
using System.Linq;
using System.Reflection;

namespace BN_Base.Infrastructure
{
    /// <summary>
    /// 按程序集名创建接口的实现
    /// </summary>
    public static class ObjectFactoryService
    {
        /// <summary>
        /// 已加载的程序集 assemblyKey 中第一个实现 T 的具体类 (无参构造)
        /// </summary>
        public static T CreateFromAssemblyKey<T>(string assemblyKey) where T : class
        {
            // Nothing new is loaded. The first concrete class assignable to T with a public
            // parameterless constructor wins, in assembly and type order.
            Type type = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetName().Name == assemblyKey)
                .SelectMany(a => LoadableTypes(a))
                .FirstOrDefault(t => typeof(T).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null);
            if (type == null)
            {
                throw new InvalidOperationException(assemblyKey + " 中没有 " + typeof(T).Name + " 的实现");
            }
            return (T)Activator.CreateInstance(type);
        }

        private static Type[] LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // When some types fail to load, the ones that did load are still searched.
                return ex.Types.Where(t => t != null).ToArray();
            }
        }
    }
}
