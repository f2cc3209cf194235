namespace BN_Base
{
    /// <summary>
    /// 界面间共用的状态
    /// </summary>
    public static class AppContext
    {
        /// <summary>
        /// 记录查询的起始日期 (yyyy-MM-dd)
        /// </summary>
        public static string firstHeader { get; set; }

        /// <summary>
        /// 技师语音的循环播报已开始
        /// </summary>
        public static bool StaffVoiceTimerIsStart { get; set; }

        /// <summary>
        /// 技师语音循环播报的定时器 (未开始时为 null)
        /// </summary>
        public static System.Timers.Timer StaffTimer { get; set; }
    }
}
