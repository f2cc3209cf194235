/*
 * Reads and writes the MQTT server address by getting and setting MqttNetApi's static defaults.
 */
using BN_Utils.Utils;

namespace FoodCtrl.Utils
{
    /// <summary>
    /// 推送服务器 (MQTT) 的地址: 即 MqttNetApi 的连接设置
    /// </summary>
    public static class WriteLogHelper
    {
        public static string GetIPConfig()
        {
            return MqttNetApi.DefaultIP;
        }

        public static void WriteIPConfig(string ip, int port)
        {
            MqttNetApi.DefaultIP = ip;
            // A port of zero or less keeps the current default port.
            MqttNetApi.DefaultPort = port > 0 ? port : MqttNetApi.DefaultPort;
        }
    }
}
