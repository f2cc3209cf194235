/*
 * Small UI helpers for the room screens. They provide visibility strings, run actions on the WPF
 * dispatcher, and show message boxes through MessageBoxDlg. A global notice puts a message on the
 * shared snackbar and raises an event with its key. Other helpers attach pop-up windows to the
 * main window and ask yes/no questions.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using BN_Base.ViewModels;

namespace BBA01
{
    /// <summary>
    /// 可见性值
    /// </summary>
    public static class NoticeConst
    {
        /// <summary>
        /// These match the names of WPF's Visibility values, so they can be bound as strings.
        /// </summary>
        public const string Yes = "Visible";
        public const string No = "Collapsed";
    }

    /// <summary>
    /// 界面线程执行的优先级
    /// </summary>
    public enum Dis
    {
        Normal,
        Background
    }

    /// <summary>
    /// 在界面线程执行
    /// </summary>
    public static class DispatcherExtensions
    {
        public static void Dispatcher(this BaseViewModel viewModel, Action action, Dis priority = Dis.Normal)
        {
            // Runs the action inline when there is no application dispatcher or when already on
            // the UI thread. Otherwise Invoke blocks the caller until the action finishes on the
            // UI thread.
            Dispatcher dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
                action();
            else
                dispatcher.Invoke(action, priority == Dis.Background ? DispatcherPriority.Background : DispatcherPriority.Normal);
        }
    }

    /// <summary>
    /// 提示框 => MessageBoxDlg
    /// </summary>
    public static class WindowMessage
    {
        /// <summary>
        /// Both show-methods produce the same OK box with the same title.
        /// </summary>
        public static void MessageMixedShow(string msg)
        {
            MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, "提示", MessageBoxButton.OK);
        }

        public static void MessageCenterShow(string msg)
        {
            MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, "提示", MessageBoxButton.OK);
        }
    }

    /// <summary>
    /// 全局通知: 显示在房态界面的提示条
    /// </summary>
    public static class XCall
    {
        public static class Global
        {
            /// <summary>
            /// 提示加入后 (按提示键)
            /// </summary>
            public static event Action<string> NoticeAppended;

            public static void GlobalNoticeAppendMessage(string key, string msg)
            {
                // The snackbar gets the message first, then listeners get the key; if no snackbar
                // is set, the event still fires.
                BN_Base.Comm.Common.bba01SnackBar?.Enqueue(msg);
                NoticeAppended?.Invoke(key);
            }
        }
    }

    /// <summary>
    /// 弹出窗口的显示方式
    /// </summary>
    public static class WindowAttribute
    {
        /// <summary>
        /// 以主窗口为所有者居中显示
        /// </summary>
        public static void SetWindowFullMask(Window window, int mode)
        {
            // An owner is set only when a main window exists, is loaded, and is not the window
            // being shown.
            Window main = Application.Current?.MainWindow;
            if (main != null && main != window && main.IsLoaded)
                window.Owner = main;
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }
    }
}

namespace BBA01.Views.OpenRoom2
{
    /// <summary>
    /// 是 / 否 询问 (可在任一线程调用)
    /// </summary>
    public class DialogYesOrNoView
    {
        private readonly string message;

        public DialogYesOrNoView(string message)
        {
            this.message = message;
        }

        /// <summary>
        /// 选了"是"
        /// </summary>
        public bool IsNoticeFlag { get; private set; }

        public bool? ShowDialog()
        {
            // Blocks until the user answers. Only Yes sets the flag, so the returned bool? is
            // never null.
            IsNoticeFlag = MessageBoxDlg.MessageBoxDlg.MessageBoxEx(message, "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes;
            return IsNoticeFlag;
        }
    }
}
