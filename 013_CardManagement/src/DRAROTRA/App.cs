/*
 * Application-level helpers for the card module. MainScreen controls locking of the WPF main
 * window. SetLockType disables the window and starts a one-shot DispatcherTimer that re-enables
 * it. SetView shows a follow-up window whose closing also re-enables it, whichever of the two
 * happens first. The three static screens are separate objects, but all of them act on the same
 * Application.MainWindow, so unlocking through any one of them clears a lock set through another.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace DRAROTRA
{
    /// <summary>
    /// 模块所在的程序
    /// </summary>
    public static class App
    {
        /// <summary>
        /// Null when no WPF Application exists; each use in this file checks for null first.
        /// </summary>
        public static Application Current
        {
            get { return Application.Current; }
        }

        /// <summary>
        /// 主窗口 (特殊卡的窗口关闭前解锁)
        /// </summary>
        public static MainScreen speScreen { get; } = new MainScreen();

        /// <summary>
        /// 发牌的人数 (预设、已扫、已录入)
        /// </summary>
        public static IssueCounts speScreen1 { get; } = new IssueCounts();

        /// <summary>
        /// 发牌画面 (下一步的窗口)
        /// </summary>
        public static MainScreen speScreen2 { get; } = new MainScreen();

        /// <summary>
        /// 延时 milliseconds 毫秒后在界面线程执行 action
        /// </summary>
        public static void SetTimeDelayTask(int milliseconds, Action action)
        {
            // The timer runs on the dispatcher of the calling thread, so call this from the UI
            // thread. A delay of 3 seconds arrives here as 3000.
            var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(milliseconds) };
            timer.Tick += (s, e) =>
            {
                // Stopping the timer on its first tick makes the action run once; without this the
                // timer would fire again at every interval.
                timer.Stop();
                action();
            };
            timer.Start();
        }

        /// <summary>
        /// 打开模块的窗口: 以主窗口为所有者
        /// </summary>
        public static void OpenForm(Window form, string name)
        {
            Window main = Current?.MainWindow;
            // WPF refuses an owner that has not yet been shown or that is the window itself, hence
            // these checks. If they fail, the form opens without an owner.
            if (main != null && main != form && main.IsLoaded)
            {
                form.Owner = main;
            }
            // The given name is kept in Tag. SetView passes the window's type name, for example
            // "ChangeItemView".
            form.Tag = name;
        }
    }

    /// <summary>
    /// 发牌的人数
    /// </summary>
    public class IssueCounts
    {
        /// <summary>
        /// Counts are kept as text for display, not as numbers.
        /// </summary>
        public string PresetCount { get; set; }

        public string ScannedCount { get; set; }

        public string EnteredCount { get; set; }

        public string Adults { get; set; }

        public string ChildCount { get; set; }

        /// <summary>
        /// 按大人数发牌
        /// </summary>
        public bool IsAdultMode { get; set; }
    }

    /// <summary>
    /// 主窗口的锁定
    /// </summary>
    public class MainScreen
    {
        /// <summary>
        /// 当前画面
        /// </summary>
        public MainScreen current
        {
            // Returns the same instance, so current.X is the same as X.
            get { return this; }
        }

        /// <summary>
        /// 发牌的人的说明 (卡号)
        /// </summary>
        public string PeopleText { get; private set; }

        public void SetPeopleText(string text)
        {
            PeopleText = text;
        }

        /// <summary>
        /// 锁定主窗口 seconds 秒 (下一步的窗口关闭时解锁)
        /// </summary>
        public void SetLockType(int seconds)
        {
            // With no main window, nothing is disabled and no timer starts.
            if (App.Current?.MainWindow != null)
            {
                App.Current.MainWindow.IsEnabled = false;
                // Seconds are converted to milliseconds, so 5 becomes 5000.
                App.SetTimeDelayTask(seconds * 1000, UnLockMainScreen);
            }
        }

        /// <summary>
        /// 显示下一步的窗口
        /// </summary>
        public void SetView(Window view)
        {
            App.OpenForm(view, view.GetType().Name);
            // Unlocks through App.speScreen, which affects the same main window whichever
            // MainScreen instance showed the view.
            view.Closed += delegate { App.speScreen.UnLockMainScreen(); };
            // Show returns at once. The main window is kept inert only by an earlier SetLockType,
            // not by this call.
            view.Show();
        }
        /// <summary>
        /// 解锁: 主窗口可操作
        /// </summary>
        public void UnLockMainScreen()
        {
            if (App.Current?.MainWindow != null)
            {
                // Setting the window enabled again is harmless, so both the timer and the Closed
                // handler can run this.
                App.Current.MainWindow.IsEnabled = true;
            }
        }
    }
}
