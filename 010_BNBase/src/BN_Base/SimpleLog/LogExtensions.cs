/*
 * Lets any caught exception be logged with ex.Log(), which passes the whole exception to
 * LogHelper.Error.
 */
using System;
using BN_Utils;

namespace BN_Base.SimpleLog
{
    public static class LogExtensions
    {
        /// <summary>
        /// 记录异常
        /// </summary>
        public static void Log(this Exception ex)
        {
            LogHelper.Error(ex);
        }
    }
}
