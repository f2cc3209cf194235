/*
 * Keeps one broadcaster per message type T, reached through GetInstance, that remembers the last
 * value sent. Fire adds a receiver, and Notify passes every receiver the previous and new values.
 * A receiver registered twice is called twice.
 */
using System;
using System.Collections.Generic;

namespace BEA01.Common
{
    /// <summary>
    /// 同一类消息的通知: Fire 登记接收者, Notify 发出
    /// </summary>
    public class NotifyCtr<T>
    {
        /// <summary>
        /// The field is static in a generic class, so each closed type such as
        /// NotifyCtr&lt;Message&gt; has its own instance and its own receivers.
        /// </summary>
        private static readonly NotifyCtr<T> instance = new NotifyCtr<T>();
        private readonly List<Action<object, NotifyEventArgs<T>>> receivers = new List<Action<object, NotifyEventArgs<T>>>();
        private T value;

        public static NotifyCtr<T> GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// 登记接收者
        /// </summary>
        public void Fire(Action<object, NotifyEventArgs<T>> receiver)
        {
            lock (this.receivers)
            {
                this.receivers.Add(receiver);
            }
        }

        /// <summary>
        /// 发出一条消息
        /// </summary>
        public void Notify(T newValue)
        {
            Action<object, NotifyEventArgs<T>>[] list;
            lock (this.receivers)
            {
                list = this.receivers.ToArray();
            }
            // oldValue is the value from the previous Notify, or default(T) on the first.
            // Notify(a) then Notify(b) hands the second round oldValue a and newValue b.
            var args = new NotifyEventArgs<T> { oldValue = this.value, newValue = newValue };
            this.value = newValue;
            // Receivers run on the calling thread after the stored value has moved to newValue.
            // They run outside the lock, so they may call Fire.
            foreach (var receiver in list)
            {
                receiver(this, args);
            }
        }
    }

    public class NotifyEventArgs<T>
    {
        public T oldValue { get; set; }
        public T newValue { get; set; }
    }

    /// <summary>
    /// 支付过程中的提示
    /// </summary>
    public class Message
    {
        public string msg { get; set; }
    }
}
