/*
 * A publish/subscribe hub keyed by name. Every object published under a name goes to each handler
 * subscribed under it, in the order they subscribed. One shared Instance is exposed.
 */
using System;
using System.Collections.Generic;

namespace BN_Utils.Services
{
    /// <summary>
    /// 消息中心: 按名称订阅与发布
    /// </summary>
    public class MessageTransferService
    {
        public static MessageTransferService Instance { get; } = new MessageTransferService();

        private readonly Dictionary<string, List<Action<object>>> subscribers = new Dictionary<string, List<Action<object>>>();

        public void Subscribe(string name, Action<object> action)
        {
            lock (subscribers)
            {
                // A name's list is created on its first subscription, and keys are never removed.
                // A handler added twice is called twice.
                if (!subscribers.TryGetValue(name, out List<Action<object>> list))
                    subscribers[name] = list = new List<Action<object>>();
                list.Add(action);
            }
        }

        public void Unsubscribe(string name, Action<object> action)
        {
            lock (subscribers)
            {
                // List.Remove drops only the first matching delegate, so one Unsubscribe undoes
                // one Subscribe.
                if (subscribers.TryGetValue(name, out List<Action<object>> list))
                    list.Remove(action);
            }
        }

        public void Publish(string name, object message)
        {
            Action<object>[] actions;
            lock (subscribers)
            {
                // Handlers are copied under the lock and called outside it, so a handler may
                // subscribe or unsubscribe without changing the current round. An exception from a
                // handler skips the handlers after it and reaches the publisher.
                actions = subscribers.TryGetValue(name, out List<Action<object>> list) ? list.ToArray() : new Action<object>[0];
            }
            foreach (Action<object> action in actions)
                action(message);
        }
    }
}
