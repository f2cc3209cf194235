/*
 * Writes operation log lines through LogHelper, and holds a fixed query-failure message for errors
 * that have no code.
 */
using System;
using BN_Utils;

namespace BBA01
{
    /// <summary>
    /// 操作日志
    /// </summary>
    public static class Authentication
    {
        public static void WriteLog(string msg)
        {
            LogHelper.Instance.Log(msg);
        }
    }

    /// <summary>
    /// 无编码的错误提示
    /// </summary>
    public static class ErrMessageNoCode
    {
        public const string AuthErrMessage = "查询失败，请稍后重试";
    }
}
