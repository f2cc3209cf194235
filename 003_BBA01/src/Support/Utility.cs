/*
 * Timing and input helpers: two ways to run an action later on the UI thread, a key-name filter
 * for card number entry, and result codes for opening the room window. WaitRun uses a dispatcher
 * timer, so it needs a calling thread with a running dispatcher. RunTask waits on a background
 * delay and passes the action back through the application dispatcher when one exists.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace BBA01
{
    /// <summary>
    /// 延时执行
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// milliseconds 毫秒后在界面线程执行
        /// </summary>
        public static void WaitRun(int milliseconds, Action action)
        {
            // The timer ticks on the dispatcher of the thread that created it.
            var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(milliseconds) };
            timer.Tick += (s, e) =>
            {
                // Stopped before the action runs, so it fires only once, even if the action
                // throws.
                timer.Stop();
                action();
            };
            timer.Start();
        }

        /// <summary>
        /// seconds 秒后在界面线程执行
        /// </summary>
        public static void RunTask(int seconds, Action action)
        {
            Task.Delay(TimeSpan.FromSeconds(seconds)).ContinueWith(t =>
            {
                // With no application, the action runs directly on the thread-pool continuation.
                Dispatcher dispatcher = Application.Current?.Dispatcher;
                if (dispatcher == null)
                    action();
                else
                    dispatcher.BeginInvoke(action);
            });
        }
    }

    /// <summary>
    /// 输入检查
    /// </summary>
    public static class SysChecked
    {
        /// <summary>
        /// 按键是否可用于输入卡号: 数字键与编辑键 (退格、删除、方向、Tab、回车)
        /// </summary>
        public static bool IsNumber(string keyName)
        {
            if (string.IsNullOrEmpty(keyName))
                return false;
            // Matches the top-row digits D0 to D9 and NumPad0 to NumPad9 by key name.
            if ((keyName.Length == 2 && keyName[0] == 'D' && char.IsDigit(keyName[1]))
                || (keyName.Length == 7 && keyName.StartsWith("NumPad") && char.IsDigit(keyName[6])))
                return true;
            switch (keyName)
            {
                case "Back":
                case "Delete":
                case "Left":
                case "Right":
                case "Tab":
                case "Enter":
                case "Return":
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 开房窗口的打开结果码
    /// </summary>
    public static class ComCode
    {
        public const int ERROR_MEMBER_CARDINFO = 1;      //卡信息待查询
        public const int ERROR_MEMBER_ROOMSTATUS = 2;    //房间状态异常
    }
}
