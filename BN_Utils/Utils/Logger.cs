using System;

namespace BN_Utils.Utils
{
    /// <summary>
    /// 日志 (写入 LogHelper 的日志文件)
    /// </summary>
    public static class Logger
    {
        public static void Info(string msg) => LogHelper.Info(msg);

        public static void Error(string msg) => LogHelper.Error(msg);

        public static void Error(string msg, Exception ex) => LogHelper.Error(msg, ex);

        public static void Error(Exception ex, string msg) => LogHelper.Error(msg, ex);
    }
}
