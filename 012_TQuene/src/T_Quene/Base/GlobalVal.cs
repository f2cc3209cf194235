/*
 * Static shared state for the queue module. It holds this desk's queue entries keyed by queue
 * number, the footer language setting, a logging helper, and the string codes for queue status
 * ("0" waiting, "1" reminded).
 */
using System.Collections.Generic;
using BN_Utils;

namespace T_Quene.Base
{
    public static class GlobalVal
    {
        /// <summary>
        /// 本台的排队 (排队号 => 排队信息)
        /// </summary>
        public static Dictionary<string, object> DESK_QUEUE { get; } = new Dictionary<string, object>();

        /// <summary>
        /// 界面底部的语言设置
        /// </summary>
        public static FooterViewModel FOOTER_VM { get; } = new FooterViewModel();

        /// <summary>
        /// Writes through LogHelper.Info, so these messages are logged at info level.
        /// </summary>
        public static void LogAppDebug(string msg)
        {
            LogHelper.Info(msg);
        }
    }

    public class FooterViewModel
    {
        public string langType { get; set; }
    }

    /// <summary>
    /// 排队状态
    /// </summary>
    public static class QueSta
    {
        /// <summary>
        /// 已提醒
        /// </summary>
        public const string STA_REMIND = "1";

        /// <summary>
        /// 等待中
        /// </summary>
        public const string STA_WAITING = "0";
    }
}
