namespace BN_Utils.Utils
{
    /// <summary>
    /// 接收MQTT消息的一方（视图模型）
    /// </summary>
    public interface IMqttFuncInterface
    {
        /// <summary>
        /// 处理收到的消息
        /// </summary>
        /// <param name="topic">主题</param>
        /// <param name="payload">消息内容（UTF-8）</param>
        void MqttExecute(string topic, string payload);

        /// <summary>
        /// 初始化MQTT客户端
        /// </summary>
        void InitMqtt();
    }
}
