using BN_Base.Enums;
using System;
using System.IO;

namespace PrideTro.Utils
{
    /// <summary>
    /// 日志: 程序目录 Log\yyyyMMdd.log
    /// </summary>
    public class LogHelper
    {
        private static readonly object _lock = new object();

        public static LogHelper Instance { get; } = new LogHelper();

        public void WriteLog(string msg, LogLevel level)
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            lock (_lock)
            {
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + ".log"),
                    string.Format("{0:HH:mm:ss.fff} [{1}] {2}{3}", DateTime.Now, level, msg, Environment.NewLine));
            }
        }

        public void WriteLog(string msg, Exception ex, LogLevel level)
        {
            this.WriteLog(msg + Environment.NewLine + ex, level);
        }
    }
}
