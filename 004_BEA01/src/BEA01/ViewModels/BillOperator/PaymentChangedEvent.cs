/*
 * Provides a small in-process publish/subscribe for payment changes. EventAggregator creates one
 * instance per event type on first request and returns that same instance afterwards, so
 * publishers and subscribers meet on one object. PaymentChangedChangedEventHandler calls its
 * subscribers in order with the payment being added or removed.
 */
using System;
using System.Collections.Generic;

namespace BEA01.ViewModels.BillOperator
{
    /// <summary>
    /// 支付方式的增减 (结账界面发布, 支付列表响应)
    /// </summary>
    public class PaymentChangedEventModel
    {
        /// <summary>
        /// true 加入, false 删除
        /// </summary>
        public bool IsAdd { get; set; }

        /// <summary>
        /// The payment line being added or removed.
        /// </summary>
        public PayViewModel PayModel { get; set; }
    }

    /// <summary>
    /// 支付方式增减的事件
    /// </summary>
    public class PaymentChangedChangedEventHandler
    {
        /// <summary>
        /// Kept in subscription order; the same delegate subscribed twice is called twice.
        /// </summary>
        private readonly List<Action<PaymentChangedEventModel>> handlers = new List<Action<PaymentChangedEventModel>>();

        public void Subscribe(Action<PaymentChangedEventModel> handler)
        {
            this.handlers.Add(handler);
        }

        public void Publish(PaymentChangedEventModel model)
        {
            // A snapshot is taken, so a handler that subscribes during Publish does not disturb
            // the loop and is first called on the next publish. An exception from a handler stops
            // the handlers after it.
            foreach (var handler in this.handlers.ToArray())
            {
                handler(model);
            }
        }
    }

    /// <summary>
    /// 结账界面内的事件 (每种事件一个实例)
    /// </summary>
    public class EventAggregator
    {
        private readonly Dictionary<Type, object> events = new Dictionary<Type, object>();

        public TEvent GetEvent<TEvent>() where TEvent : new()
        {
            object ev;
            // The first request for a type creates it with new(); later requests return the stored
            // instance.
            if (!this.events.TryGetValue(typeof(TEvent), out ev))
            {
                ev = new TEvent();
                this.events[typeof(TEvent)] = ev;
            }
            return (TEvent)ev;
        }
    }
}
