/*
 * Shared helpers for the clock scheduling screens. Singleton holds static flags that any screen
 * reads and writes. Util moves work onto the UI thread, and several classes wrap MessageBoxDlg.
 * PubFunc checks a staff number, and there are prompt strings and a toast content wrapper.
 * ShowMessage relies on ExecUI, so background code can report errors without touching the
 * dispatcher itself.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BDA01.IServices;

namespace BDA01.Common
{
    /// <summary>
    /// 排钟的共用状态
    /// </summary>
    public static class Singleton
    {
        /// <summary>
        /// 操作后刷新中 (10 秒后复位)
        /// </summary>
        public static bool RunAsyn { get; set; }

        /// <summary>
        /// 开始服务后需要提示分配房间
        /// </summary>
        public static bool IsAssignRoom { get; set; }

        /// <summary>
        /// 分配房间的提示
        /// </summary>
        public static string AssignMessage { get; set; }
    }

    public static class Util
    {
        /// <summary>
        /// 在界面线程上执行
        /// </summary>
        public static void ExecUI(Action action)
        {
            // Runs inline when there is no Application or the caller is already on the UI thread;
            // otherwise Invoke blocks the caller until the UI thread has run the action.
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
                action();
            else
                dispatcher.Invoke(action);
        }

        /// <summary>
        /// 提示 (MessageBoxDlg), 在界面线程上
        /// </summary>
        public static void ShowMessage(string msg)
        {
            // Callable from background threads because ExecUI hops to the dispatcher.
            ExecUI(() => MessageBoxDlg.MessageBoxDlg.Show(msg));
        }
    }

    /// <summary>
    /// 提示框 (MessageBoxDlg)
    /// </summary>
    public static class MsgBox
    {
        /// <summary>
        /// hasCancel: 有取消按钮; 返回按下的按钮
        /// </summary>
        public static MessageBoxResult Show(int type, string title, string msg, bool hasCancel, string helpTip)
        {
            return MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, title, hasCancel ? MessageBoxButton.OKCancel : MessageBoxButton.OK);
        }
    }

    /// <summary>
    /// 分配房间的提示框
    /// </summary>
    public static class MessageBoxWindow
    {
        public static void ShowDialog(string msg, IBDA01Service service)
        {
            MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, "提示", MessageBoxButton.OK);
        }
    }

    public static class PubFunc
    {
        /// <summary>
        /// 工号不是在册的钟工 (checkStaffYakushoku 无此人)
        /// </summary>
        public static bool StaffDefComn(string staffNo)
        {
            // Makes a new BDA01Service for each call and negates isSucceed, so a failed lookup
            // also counts as not registered.
            return !new IServices.BDA01Service.BDA01Service().checkStaffYakushoku(staffNo, null).isSucceed;
        }
    }

    /// <summary>
    /// 排钟界面的提示文字
    /// </summary>
    public static class _ChoujiangLocalizationInstance
    {
        public const string sConfirm = "确认";
        public const string sConfirmChangeTime9 = "确定修改剩余时间吗？";
        /// <summary>
        /// string.Format placeholders: {0} is the current room, {1} the target room.
        /// </summary>
        public const string sConfirmChgRoom1 = "确定将房间 {0} 改为 {1} 吗？";
        public const string sConfirmChangeAssignType = "确定更改安排方式吗？";
    }

    /// <summary>
    /// 提示条的内容 (放入 Snackbar 的消息队列)
    /// </summary>
    public class ToastNotification : ContentControl
    {
        /// <summary>
        /// Any object can be the content, and it is shown through WPF's usual content templates.
        /// </summary>
        public ToastNotification(object content)
        {
            this.Content = content;
        }
    }
}
