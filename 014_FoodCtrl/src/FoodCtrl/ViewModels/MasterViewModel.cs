/*
 * Exposes one shared status view model: IsRefresh reads the MQTT client's connection state on each
 * access, and LoadIsFinish raises change notifications for the indicator.
 */
using BN_Base.ViewModels;

namespace FoodCtrl.ViewModels
{
    /// <summary>
    /// 厨房屏的网络状态: IsRefresh 为推送 (MQTT) 是否连接, LoadIsFinish 为界面上的指示 ("1" 正常, "0" 断开)
    /// </summary>
    public class MasterViewModel : BaseViewModel
    {
        public static MasterViewModel _MasterVM { get; } = new MasterViewModel();

        /// <summary>
        /// Reading this property also triggers the first-time connect in BeagleMqttClient.
        /// </summary>
        public bool IsRefresh => BeagleMqttClient.MqttNetClient.IsConnected;

        private string loadIsFinish = "0";
        public string LoadIsFinish
        {
            get { return this.loadIsFinish; }
            set { this.SetProperty(ref this.loadIsFinish, value); }
        }
    }
}
