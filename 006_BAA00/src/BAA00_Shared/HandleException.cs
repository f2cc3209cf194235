/*
 * Two helpers for caught exceptions: one writes the exception and its source label to the error
 * log, the other returns the exception's message for display.
 */
using System;
using BN_Utils;

namespace BAA00_Shared
{
    public static class HandleException
    {
        /// <summary>
        /// 记下异常
        /// </summary>
        public static void CatchException(Exception ex, string source)
        {
            LogHelper.Error(source, ex);
        }

        /// <summary>
        /// 给用户看的错误信息
        /// </summary>
        public static string GetMessageInfos(Exception ex)
        {
            return ex.Message;
        }
    }
}
