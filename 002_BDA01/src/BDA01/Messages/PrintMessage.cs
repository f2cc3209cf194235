using System;
using System.Collections.Generic;

namespace BDA01.Messages
{
    /// <summary>
    /// 打印一张上钟单 (Action "PrintSignleCard")
    /// </summary>
    public class PrintMessage
    {
        public string Action { get; set; }
        public string RoomCode { get; set; }
        public string CardNo { get; set; }
        public string TypeName { get; set; }
        public string ItemName { get; set; }
        public string AssignStaffId { get; set; }
        public string AssignStaffNo { get; set; }
        public string AssignStaffName { get; set; }
        public string ServerStaffId { get; set; }
        public string ServerStaffNo { get; set; }
        public string ServerStaffName { get; set; }
        public int Num { get; set; }
        public string Remark { get; set; }
        public string IsPaySettlement { get; set; }
        public string SetTime { get; set; }
    }

    /// <summary>
    /// 消息: 按消息类型交给登记的接收者
    /// </summary>
    public class Messenger
    {
        public static Messenger Default { get; } = new Messenger();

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
                actions = recipients.ConvertAll(r => r.Value as Action<T>).FindAll(a => a != null);
            }
            actions.ForEach(a => a(message));
        }
    }
}
