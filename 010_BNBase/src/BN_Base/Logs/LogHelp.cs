/*
 * Writes an error line to BN_Utils.LogHelper made of the source, a space, then the message.
 */
using BN_Utils;

namespace BN_Base.Logs
{
    /// <summary>
    /// 错误日志 (写入 BN_Utils.LogHelper)
    /// </summary>
    public static class LogHelp
    {
        public static void WriteErrMsg(string msg, string source)
        {
            LogHelper.Error(source + " " + msg);
        }
    }
}
