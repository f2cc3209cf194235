/*
 * Constants, parameter names and message box definitions for the room detail screen. DataUtils
 * builds the request dictionary keyed by the RoomId enum name, and confirmation boxes whose text
 * comes from FuncNameEnum.GetMsgName, so a new operation in the enum needs its own name there.
 * LoginInfoDef reads the employee code from the shared login info on every access.
 */
using System.Collections.Generic;
using System.Windows;
using BN_Base.Comm;
using MessageBoxDlg.Models;

namespace BBA01
{
    /// <summary>
    /// 服务端应答码
    /// </summary>
    public static class BusiCodeEnum
    {
        /// <summary>
        /// Reply codes are compared as strings, so leading zeros count.
        /// </summary>
        public const string Success = "0000";
    }

    /// <summary>
    /// 请求参数名
    /// </summary>
    public enum ParamKeyEnum
    {
        /// <summary>
        /// Member names are used as dictionary keys through ToString, so renaming a member changes
        /// the key sent.
        /// </summary>
        RoomId,
        RoomStatus,
        GroupKey,
        EmpId,
        RoomGuestGInfoId
    }

    /// <summary>
    /// 项目分类参数
    /// </summary>
    public static class ItemClassCodeEnum
    {
        public static string GetName()
        {
            return "ItemClassCode";
        }
    }

    public enum IsMistakeEnum
    {
        False,
        True
    }

    /// <summary>
    /// 房间卡片明细的键
    /// </summary>
    public static class SummaryViewConstant
    {
        public const string DESC = "desc";
        public const string CARDFACE = "cardFace";
        public const string CARDBACK = "cardBack";
    }

    /// <summary>
    /// 卡片一面的内容
    /// </summary>
    public class CardFace
    {
        public string CardNo { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
    }

    /// <summary>
    /// 房间详情的操作
    /// </summary>
    public enum FuncNameEnum
    {
        CancelRoom,
        ResetTime,
        CancelTeam
    }

    public static class FuncNameEnumExtensions
    {
        /// <summary>
        /// 操作的名称
        /// </summary>
        public static string GetMsgName(this FuncNameEnum func)
        {
            // Any value other than CancelRoom and ResetTime, including CancelTeam and undefined
            // casts, falls to the default name.
            switch (func)
            {
                case FuncNameEnum.CancelRoom: return "撤台";
                case FuncNameEnum.ResetTime: return "重计时";
                default: return "撤团";
            }
        }
    }

    public static class InfoMessageConstant
    {
        public const string SUCCESS = "成功";
    }

    /// <summary>
    /// 当前登录的员工
    /// </summary>
    public static class LoginInfoDef
    {
        public static string EmployeeCode
        {
            // Null when no user is logged in, because the null-conditional stops at userInfo.
            get { return Common.userInfo?.code; }
        }
    }

    /// <summary>
    /// 房间详情的请求与提示
    /// </summary>
    public static class DataUtils
    {
        /// <summary>
        /// 按房间查询的参数
        /// </summary>
        public static Dictionary<string, object> GetOpenAccessParam(string roomId)
        {
            // e.g. roomId R1 gives a single entry RoomId -> R1.
            return new Dictionary<string, object> { { ParamKeyEnum.RoomId.ToString(), roomId } };
        }

        public static MessageBoxDef GetMessageBoxDef(string msg)
        {
            // Only title and message are set; the button stays at MessageBoxDef's default.
            return new MessageBoxDef { Title = "提示", Message = msg };
        }

        /// <summary>
        /// 操作确认 (是 / 否)
        /// </summary>
        public static MessageBoxDef GetMessageBoxDefFunc(FuncNameEnum func)
        {
            // The question is built around the operation name from GetMsgName, e.g. ResetTime
            // inserts its own name; the box offers Yes and No.
            return new MessageBoxDef { Title = "确认", Message = $"确定要{func.GetMsgName()}吗?", Button = MessageBoxButton.YesNo };
        }

        /// <summary>
        /// 操作确认 (是 / 否), 提醒不可恢复
        /// </summary>
        public static MessageBoxDef GetMessageBoxDefFunc2(FuncNameEnum func)
        {
            // Same as GetMessageBoxDefFunc, with a sentence added saying the action cannot be
            // undone.
            return new MessageBoxDef { Title = "确认", Message = $"确定要{func.GetMsgName()}吗? 此操作不可恢复。", Button = MessageBoxButton.YesNo };
        }
    }
}
