// ToCheckoutUtil (a utility library the code names and the first commit lacks): only what T_Quene calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using BN_Base.Ioc;

namespace ToCheckoutUtil.Util
{
    /// <summary>
    /// 按接口取得服务 (程序的服务容器)
    /// </summary>
    public static class ServiceLocatorUtil
    {
        public static T Resolve<T>() where T : class
        {
            return Container.Instance.Resolve<T>();
        }
    }

    /// <summary>
    /// 界面文字
    /// </summary>
    public static class ResUtil
    {
        private static readonly Dictionary<string, string> strings = new Dictionary<string, string>
        {
            { "Thankyou.", "感谢您的评价" },
            { "GetError.", "评价失败, 请稍后再试" },
            { "confirm.header.warning", "提示" }
        };

        public static string GetString(string key)
        {
            // An unknown key returns the key itself, so missing text shows the key instead of
            // throwing.
            return strings.TryGetValue(key, out string text) ? text : key;
        }
    }

    public static class MultiLangUtil
    {
        /// <summary>
        /// 当前界面语言 (如 zh-CN)
        /// </summary>
        public static string QueryLangType()
        {
            return CultureInfo.CurrentUICulture.Name;
        }
    }

    public static class ActionExtensions
    {
        /// <summary>
        /// ms 毫秒后在调用时的线程上下文 (界面线程) 中执行
        /// </summary>
        public static void DelayExec(this Action action, int ms)
        {
            // The context is captured on the calling thread before the delay. Without one, the
            // action runs on a thread-pool thread.
            SynchronizationContext context = SynchronizationContext.Current;
            // The caller does not wait: nothing is returned to await, and timing starts
            // immediately.
            Task.Delay(ms).ContinueWith(t =>
            {
                if (context != null)
                {
                    context.Post(o => action(), null);
                }
                else
                {
                    action();
                }
            });
        }
    }
}
