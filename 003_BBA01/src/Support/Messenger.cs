using System;
using System.Collections.Generic;

namespace BBA01
{
    /// <summary>
    /// 视图模型之间的消息: 按标记发送给注册的接收者
    /// </summary>
    public class Messenger
    {
        public static Messenger Default { get; } = new Messenger();

        private readonly Dictionary<string, List<Action<object>>> receivers = new Dictionary<string, List<Action<object>>>();

        public static void Register(string token, Action<object> receiver)
        {
            lock (Default.receivers)
            {
                if (!Default.receivers.TryGetValue(token ?? "", out List<Action<object>> list))
                    Default.receivers[token ?? ""] = list = new List<Action<object>>();
                list.Add(receiver);
            }
        }

        public static void Unregister(string token, Action<object> receiver)
        {
            lock (Default.receivers)
            {
                if (Default.receivers.TryGetValue(token ?? "", out List<Action<object>> list))
                    list.Remove(receiver);
            }
        }

        /// <summary>
        /// 发给标记 token 的接收者
        /// </summary>
        public static void Send(object message, string token)
        {
            Action<object>[] list;
            lock (Default.receivers)
            {
                list = Default.receivers.TryGetValue(token ?? "", out List<Action<object>> found) ? found.ToArray() : new Action<object>[0];
            }
            foreach (var receiver in list)
                receiver(message);
        }

        /// <summary>
        /// 发给标记 token 的接收者
        /// </summary>
        public void Send(object message, object token)
        {
            Send(message, token?.ToString());
        }

        /// <summary>
        /// 发给无标记的接收者
        /// </summary>
        public void Send(object message)
        {
            Send(message, null);
        }
    }

    /// <summary>
    /// 日期显示
    /// </summary>
    public static class LangTran
    {
        public static string dt(string time)
        {
            return CommonUtils.SvrFormat(time);
        }
    }

    /// <summary>
    /// 客房界面的公共状态
    /// </summary>
    public static class CommVariable
    {
        /// <summary>
        /// 组团选房模式: "check" 时在住房间全部选中
        /// </summary>
        public static string string_KfModel = "";
    }
}
