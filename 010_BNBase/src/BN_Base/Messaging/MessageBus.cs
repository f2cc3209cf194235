namespace BN_Base.Messaging
{
    /// <summary>
    /// 消息总线 (Messenger)
    /// </summary>
    public static class MessageBus
    {
        public static Messenger Default => Messenger.Default;
    }
}
