/*
 * Hands out the shared MqttNetApi instance, connecting it with the MqttNetApi default address,
 * credentials and port on the first property read.
 */
using BN_Utils.Utils;

namespace FoodCtrl
{
    /// <summary>
    /// 厨房屏共用的推送 (MQTT) 客户端: 程序的 MqttNetApi 单例, 首次使用时按 MqttNetApi 的设置连接
    /// </summary>
    public static class BeagleMqttClient
    {
        private static bool connected;

        public static MqttNetApi MqttNetClient
        {
            get
            {
                MqttNetApi client = MqttNetApi.GetInstance<MqttNetApi>();
                // The flag is set before MqttConnect runs, so later reads never call it again.
                if (!connected)
                {
                    connected = true;
                    client.MqttConnect(MqttNetApi.DefaultIP, MqttNetApi.DefaultUserName, MqttNetApi.DefaultPassword, null, null, MqttNetApi.DefaultPort);
                }
                return client;
            }
        }
    }
}
