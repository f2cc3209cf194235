using System;
using System.Windows;
using BCA01.MessageModel.app;
using BN_Base.Comm;
using BN_Base.Net;
using BN_Utils;
using Newtonsoft.Json;

namespace BCA01.Helpers
{
    /// <summary>
    /// 提示讯息 => MessageBoxDlg
    /// </summary>
    public static class ControlMessage
    {
        /// <summary>
        /// 显示讯息, 关闭后执行 closed
        /// </summary>
        public static void AlertInfo(string msg, Action closed = null)
        {
            MessageBoxDlg.MessageBoxDlg.Show(msg);
            closed?.Invoke();
        }

        /// <summary>
        /// 显示应答的错误
        /// </summary>
        public static void ShowExceptionMessage(MessageBlock block, string function = null)
        {
            LogHelper.Error(function + " " + block?.ErrorMessage);
            AlertInfo(block?.ErrorMessage);
        }
    }

    /// <summary>
    /// 主窗口
    /// </summary>
    public static class ControllerMain
    {
        /// <summary>
        /// 焦点交回主窗口
        /// </summary>
        public static void SetFocusOwner() => Application.Current?.MainWindow?.Activate();
    }

    /// <summary>
    /// 日志与提示 => LogHelper, MessageBoxDlg
    /// </summary>
    public static class BNUtils
    {
        public static void Log(string file, string tag, string msg) => LogHelper.Info(tag + " " + msg);

        public static void ShowMsgBox(string msg) => MessageBoxDlg.MessageBoxDlg.Show(msg);
    }

    public static class JsonControl
    {
        public static T GetObject<T>(string json) => JsonConvert.DeserializeObject<T>(json);
    }
}

namespace BCA01.Model
{
    /// <summary>
    /// 登录的使用者
    /// </summary>
    public static class UserData
    {
        public static string BCA01APIToken => NetUtil.Token;

        public static string LogInUserID => Common.userInfo?.code;
    }

    /// <summary>
    /// 本机
    /// </summary>
    public static class SourceData
    {
        public static string ComputerCode => Common.deviceId;
    }

    /// <summary>
    /// 登录时选的班次
    /// </summary>
    public static class DefaultData
    {
        public static string LogInTrainNo { get; set; } = string.Empty;
    }
}
