/*
 * Submits a room leave request on a thread-pool thread and turns a failure into a logged false
 * result. Also holds the current room's card list, a static flag for a room operation in progress,
 * and a coded error alert. D creates a new BBA01Service for each call and returns true only when
 * LeaveRoom returns without throwing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BBA01.Models;
using BBA01.Services;
using BN_Utils;

namespace BN_WS.WS_04_WorkingTime_V2
{
    /// <summary>
    /// 离店 (IBBA01Service.LeaveRoom)
    /// </summary>
    public static class RoomLeaveModifyWs
    {
        /// <summary>
        /// 提交离店请求 leaveAt (房间已用 minute 分钟); 成功返回 true
        /// </summary>
        public static Task<bool> D(int minute, object leaveAt)
        {
            // Any exception from LeaveRoom is caught, logged with the minute count, and becomes
            // false, so the task does not fault from the service call.
            return Task.Run(() =>
            {
                try
                {
                    new BBA01Service().LeaveRoom(leaveAt);
                    return true;
                }
                catch (Exception ex)
                {
                    LogHelper.Instance.Error("离店失败 (已用" + minute + "分钟)", ex);
                    return false;
                }
            });
        }
    }
}

namespace BN_WS.WS_08_Calendar
{
    /// <summary>
    /// 当前房间的手牌 (房间详情取得后)
    /// </summary>
    public static class RoomLeaveProxy
    {
        /// <summary>
        /// Starts as an empty list; the setter replaces the whole list.
        /// </summary>
        public static List<CardInfo> mList { get; set; } = new List<CardInfo>();
    }
}

namespace BN_Utils.Configs
{
    /// <summary>
    /// 房间操作进行中的标记
    /// </summary>
    public static class ApplicationConfig
    {
        /// <summary>
        /// Static, so one flag covers the whole process.
        /// </summary>
        public static bool IsOffControl { get; set; }

        public static void ClearOffControl()
        {
            IsOffControl = false;
        }
    }

    public static class AlertConfig
    {
        public const string OnError = "操作失败，请重试";
    }
}

namespace BN_ViewModels
{
    /// <summary>
    /// 带编码的错误提示
    /// </summary>
    public static class Auth
    {
        public static void ShowAlertError(string code, string msg)
        {
            // The code goes only to the log; the user sees the message alone.
            LogHelper.Instance.Log("[" + code + "] " + msg);
            MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, "提示", System.Windows.MessageBoxButton.OK);
        }
    }
}
