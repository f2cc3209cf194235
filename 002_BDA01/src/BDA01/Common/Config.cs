using System.Configuration;

namespace BDA01.Config
{
    /// <summary>
    /// 排钟设置 (程序的 App.config): 剩余时间可调的范围 (分钟)
    /// </summary>
    public static class ConfigData
    {
        /// <summary>
        /// 最短剩余时间 (MinRemainingTime, 默认 0)
        /// </summary>
        public static int MinRemainingTime { get; set; } = Read("MinRemainingTime", 0);

        /// <summary>
        /// 最长剩余时间 (MaxRemainingTime, 默认 300)
        /// </summary>
        public static int MaxRemainingTimeL { get; set; } = Read("MaxRemainingTime", 300);

        private static int Read(string key, int value)
        {
            return int.TryParse(ConfigurationManager.AppSettings[key], out int v) ? v : value;
        }
    }

    /// <summary>
    /// 正在修改的钟工与手牌
    /// </summary>
    public static class CardInfo
    {
        public static string CardId { get; set; }

        public static string StaffId { get; set; }
    }
}
