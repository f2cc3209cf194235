/*
 * Routes program log calls to BN_Utils.LogHelper through a shared instance: the level chooses
 * Error or Info, and the overload that takes an exception always logs as Error.
 */
using BN_Base.Enums;
using System;

namespace PrideTro.Utils
{
    /// <summary>
    /// 日志: 写入 BN_Utils.LogHelper
    /// </summary>
    public class LogHelper
    {
        public static LogHelper Instance { get; } = new LogHelper();

        public void WriteLog(string msg, LogLevel level)
        {
            if (level == LogLevel.Error)
            {
                BN_Utils.LogHelper.Error(msg);
            }
            else
            {
                BN_Utils.LogHelper.Info(msg);
            }
        }

        public void WriteLog(string msg, Exception ex, LogLevel level)
        {
            BN_Utils.LogHelper.Error(msg, ex);
        }
    }
}
