/*
 * Broadcasts a change notice as the JSON object {code, updateNo} on the given topic, using the
 * shared MQTT client.
 */
using BN_Utils.Utils;
using Newtonsoft.Json;

namespace BN_Utils
{
    /// <summary>
    /// 通知其它终端数据已变更 (MQTT, 未连接时只记日志)
    /// </summary>
    public static class FirstClient
    {
        public static void SendUpdate(string topic, int code, string updateNo)
        {
            string payload = JsonConvert.SerializeObject(new { code, updateNo });
            MqttNetApi api = MqttNetApi.GetInstance<MqttNetApi>();
            // When the client is disconnected, the notice is dropped rather than queued. It is
            // logged either way.
            if (api.IsConnected)
            {
                api.MqttPublish(topic, payload);
            }
            LogHelper.Info("SendUpdate " + topic + " " + payload);
        }
    }
}
