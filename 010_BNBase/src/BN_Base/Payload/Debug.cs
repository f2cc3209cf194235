/*
 * Lets code call Debug.Log.WriteLine and have the message written to the shared LogHelper
 * instance's debug log.
 */
namespace BN_Base.Payload
{
    /// <summary>
    /// 调试日志 (LogHelper)
    /// </summary>
    public static class Debug
    {
        public static class Log
        {
            public static void WriteLine(string msg)
            {
                BN_Utils.LogHelper.Instance.DebugLog(msg);
            }
        }
    }
}
