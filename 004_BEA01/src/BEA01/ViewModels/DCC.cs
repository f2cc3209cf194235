using BN_Utils;

namespace BEA01.ViewModels
{
    /// <summary>
    /// 界面的状态行: 显示的错误信息, 评价选中的项
    /// </summary>
    public static class DCC
    {
        private static string errMsg;

        /// <summary>
        /// 错误信息 (记入日志)
        /// </summary>
        public static string ErrMsg
        {
            get => errMsg;
            set
            {
                errMsg = value;
                LogHelper.Info(value);
            }
        }

        /// <summary>
        /// 评价中的手牌
        /// </summary>
        public static string RegCode { get; set; }

        /// <summary>
        /// 评价中的手牌的服务与选中的评价
        /// </summary>
        public static ServiceEval.DccModel Model { get; } = new ServiceEval.DccModel();
    }

    /// <summary>
    /// 界面的设定 (App.config appSettings, 值为 Y 或 true 时开启)
    /// </summary>
    public static class Parms
    {
        public static bool GetSetting(string key)
        {
            string value = System.Configuration.ConfigurationManager.AppSettings[key];
            return value == "Y" || string.Equals(value, "true", System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
