/*
 * A thin logging layer over LogHelper. Info and the Error overloads pass straight through, Debug
 * logs an exception at error level, and LogTxt puts "class.method " in front of the message.
 */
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

        public static void Debug(Exception ex) => LogHelper.Error(ex);

        public enum LogType
        {
            Debug,
            Info,
            Error
        }

        /// <summary>
        /// 带出处 (类, 方法) 的日志
        /// </summary>
        public static void LogTxt(LogType type, string cls, string method, string msg, Exception ex)
        {
            string text = cls + "." + method + " " + msg;
            // Any exception forces the error log, even for the Debug or Info type. Debug without
            // an exception is logged as info. Example: (Info, "A", "B", "x", null) logs "A.B x".
            if (type == LogType.Error || ex != null)
            {
                LogHelper.Error(text, ex);
            }
            else
            {
                LogHelper.Info(text);
            }
        }
    }
}
