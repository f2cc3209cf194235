/*
 * Keeps recipient and delegate pairs and delivers each sent message to every registered delegate
 * that converts to Action<T>.
 */
using System;
using System.Collections.Generic;

namespace BN_Base.Messaging
{
    /// <summary>
    /// 消息: 按消息类型交给登记的接收者
    /// </summary>
    public class Messenger
    {
        public static Messenger Default { get; } = new Messenger();

        /// <summary>
        /// One recipient may register several actions, and Unregister removes all of them by
        /// reference equality.
        /// </summary>
        private readonly List<KeyValuePair<object, Delegate>> recipients = new List<KeyValuePair<object, Delegate>>();

        public void Register<T>(object recipient, Action<T> action)
        {
            lock (recipients)
            {
                recipients.Add(new KeyValuePair<object, Delegate>(recipient, action));
            }
        }

        public void Unregister(object recipient)
        {
            lock (recipients)
            {
                recipients.RemoveAll(r => r.Key == recipient);
            }
        }

        public void Send<T>(T message)
        {
            List<Action<T>> actions;
            lock (recipients)
            {
                // Matching actions are copied under the lock and run after it is released, so
                // handlers can register or unregister without disturbing the current delivery.
                actions = recipients.ConvertAll(r => r.Value as Action<T>).FindAll(a => a != null);
            }
            actions.ForEach(a => a(message));
        }
    }
}
