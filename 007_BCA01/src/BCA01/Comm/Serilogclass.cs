using System.Collections.Generic;
using System.Linq;
using BN_Utils;

namespace BCA01.Comm
{
    /// <summary>
    /// 一条日志
    /// </summary>
    public class LogModel
    {
        public string Message { get; set; }
    }

    /// <summary>
    /// 业务日志: 写入 LogHelper 的日志文件, 以 tag 标明出处
    /// </summary>
    public static class Serilogclass
    {
        public static void WriteLog(string msg, string tag)
        {
            LogHelper.Info("[" + tag + "] " + msg);
        }

        public static void WriteLog(List<LogModel> logs, string tag)
        {
            WriteLog(string.Join("; ", logs.Select(l => l.Message)), tag);
        }
    }
}
