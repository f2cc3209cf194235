/*
 * Static publish/subscribe hub: publicMessageContext logs the parameter dictionary and then raises
 * MessageReceived with the sender's context for every current subscriber.
 */
using System;
using System.Collections.Generic;

namespace BN_Base.Utils
{
    /// <summary>
    /// 界面间的消息: 发布给订阅的界面 (参数 Action, TargetFunc 等)
    /// </summary>
    public static class MessageCenter
    {
        /// <summary>
        /// Because the event is static, each subscriber stays referenced until it unsubscribes.
        /// </summary>
        public static event Action<object, Dictionary<string, object>> MessageReceived;

        public static void publicMessageContext(object context, Dictionary<string, object> param)
        {
            // Joining a dictionary writes each entry as KeyValuePair text, for example "[Action,
            // Refresh], [TargetFunc, X]".
            BN_Utils.LogHelper.Info("消息 " + string.Join(", ", param));
            // The null-conditional call means that publishing with no subscribers only writes the
            // log entry.
            MessageReceived?.Invoke(context, param);
        }
    }
}
