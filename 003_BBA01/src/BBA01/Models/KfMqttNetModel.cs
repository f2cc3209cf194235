/*
 * Creates MQTT messages whose Topic starts out as the shared room-status topic from common
 * settings.
 */
using BN_Utils.Utils;

namespace BBA01.Models
{
    /// <summary>
    /// 房态变更主题 (ROOMSTATUS)
    /// </summary>
    public class KfMqttNetModel : MqttNetApi.MqttNetModel
    {
        public KfMqttNetModel()
        {
            Topic = BN_Base.Comm.Common.mqttRoomStatus;
        }
    }
}
