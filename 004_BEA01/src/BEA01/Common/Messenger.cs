/*
 * Delivers messages between screens, usually through the shared Default instance. Register records
 * a receiver with its message type and a token. Send calls every receiver whose registered type
 * equals Send's type argument and whose token equals the sent token. Receivers are kept for the
 * life of the instance.
 */
using System;
using System.Collections.Generic;

namespace BEA01.Common
{
    /// <summary>
    /// 界面之间的消息: 按消息类型与标记送给登记的接收者
    /// </summary>
    public class Messenger
    {
        public static Messenger Default { get; } = new Messenger();

        private readonly List<Tuple<Type, object, Action<object>>> receivers = new List<Tuple<Type, object, Action<object>>>();

        public void Register<T>(object token, Action<T> action)
        {
            lock (this.receivers)
            {
                // The wrapper casts back to T, so receivers of different types can share one list.
                this.receivers.Add(Tuple.Create(typeof(T), token, (Action<object>)(o => action((T)o))));
            }
        }

        public void Send<T>(T message, object token)
        {
            Tuple<Type, object, Action<object>>[] list;
            lock (this.receivers)
            {
                // Delivery uses a snapshot taken under the lock, so a receiver can register from
                // inside its callback without deadlock or enumeration errors. Receivers added that
                // way get only later messages.
                list = this.receivers.ToArray();
            }
            foreach (var r in list)
            {
                // Matching uses the exact type, not assignability, so a message sent as a derived
                // type does not reach receivers registered for its base type. Equals treats two
                // null tokens as equal.
                if (r.Item1 == typeof(T) && Equals(r.Item2, token))
                {
                    r.Item3(message);
                }
            }
        }
    }

    /// <summary>
    /// 提示消息
    /// </summary>
    public class NotificationMessage
    {
        public string Notification { get; set; }
        public object Sender { get; set; }
    }
}
