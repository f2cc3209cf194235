/*
 * Appends timestamped lines to one log file per day under LogPath, which defaults to a Log folder
 * beside the program. Every instance and static member funnels into the private Write with level
 * INFO, DEBUG or ERROR; the instance members serve callers that go through LogHelper.Instance. A
 * static lock serialises writes from all threads in this process. When the file cannot be written,
 * the line goes to debug output instead.
 */
using System;
using System.IO;
using System.Text;

namespace BN_Utils
{
    /// <summary>
    /// 日志: 按日写入程序目录下 Log/yyyy-MM-dd.log
    /// </summary>
    public class LogHelper
    {
        /// <summary>
        /// Shared by all writers so that concurrent AppendAllText calls on the same file neither
        /// interleave nor fail on a locked file.
        /// </summary>
        private static readonly object locker = new object();

        public static LogHelper Instance { get; } = new LogHelper();

        /// <summary>
        /// 日志目录
        /// </summary>
        public static string LogPath { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");

        #region 实例写法
        public void Log(string msg) => Write("INFO", msg);

        public void Info(string msg, string source = null) => Write("INFO", source == null ? msg : source + " " + msg);

        public void DebugLog(string msg) => Write("DEBUG", msg);

        public void Inform(string msg, string source) => Info(msg, source);

        /// <summary>
        /// ex is appended on a new line through its ToString; a null ex adds an empty line.
        /// </summary>
        public void Error(string msg, object ex) => Write("ERROR", msg + Environment.NewLine + ex);
        #endregion

        #region 静态写法
        public static void Info(string msg) => Write("INFO", msg);

        public static void Info(Type type, string msg) => Write("INFO", type?.FullName + " " + msg);

        /// <summary>
        /// Serialises data to JSON with Newtonsoft. For example, source "A" and method "B" log
        /// "A.B" followed by the JSON.
        /// </summary>
        public static void Info(object data, string method, string source) => Write("INFO", source + "." + method + " " + Newtonsoft.Json.JsonConvert.SerializeObject(data));

        public static void ILog(string msg) => Write("INFO", msg);

        public static void WriteLog(string msg) => Write("INFO", msg);

        public static void Error(string msg) => Write("ERROR", msg);

        public static void Error(string msg, Exception ex) => Write("ERROR", msg + Environment.NewLine + ex);

        public static void Error(Exception ex) => Write("ERROR", ex?.ToString());

        public static void Error(Type type, string msg) => Write("ERROR", type?.FullName + " " + msg);

        public static void ELog(string msg) => Write("ERROR", msg);

        public static void WriteEx(Exception ex) => Write("ERROR", ex?.ToString());

        public static void WriteError(string msg, Exception ex) => Error(msg, ex);

        public static void HandLog(string msg, Exception ex) => Error(msg, ex);
        #endregion

        private static void Write(string level, string msg)
        {
            // Each line holds the local time to the millisecond, the level in brackets, then the
            // message, and ends with a newline.
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}", DateTime.Now, level, msg, Environment.NewLine);
            try
            {
                lock (locker)
                {
                    Directory.CreateDirectory(LogPath);
                    // CreateDirectory does nothing if the folder already exists. The file name
                    // comes from the current local date, so a new file starts each day.
                    File.AppendAllText(Path.Combine(LogPath, DateTime.Now.ToString("yyyy-MM-dd") + ".log"), line, Encoding.UTF8);
                }
            }
            catch (IOException)
            {
                // Only IO and access errors are caught, and the line then goes to debug output
                // only. Any other exception propagates to the caller.
                System.Diagnostics.Debug.Write(line);
            }
            catch (UnauthorizedAccessException)
            {
                System.Diagnostics.Debug.Write(line);
            }
        }
    }
}
