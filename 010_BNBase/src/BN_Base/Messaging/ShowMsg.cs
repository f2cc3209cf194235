/*
 * Immutable message carrying a text and a NotificationEnum kind, for recipients that display it.
 */
using BN_Utils.Enums;

namespace BN_Base.Messaging
{
    /// <summary>
    /// 提示消息 (显示在接收者的提示条)
    /// </summary>
    public class ShowMsg
    {
        public ShowMsg(string msg, NotificationEnum type)
        {
            this.Msg = msg;
            this.Type = type;
        }

        public string Msg { get; }

        public NotificationEnum Type { get; }
    }
}
