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
        public static Application Current
        {
            get { return Application.Current; }
        }

        /// <summary>
        /// 主窗口 (特殊卡的窗口关闭前解锁)
        /// </summary>
        public static MainScreen speScreen { get; } = new MainScreen();

        /// <summary>
        /// 延时 milliseconds 毫秒后在界面线程执行 action
        /// </summary>
        public static void SetTimeDelayTask(int milliseconds, Action action)
        {
            var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(milliseconds) };
            timer.Tick += (s, e) =>
            {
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
            if (main != null && main != form && main.IsLoaded)
            {
                form.Owner = main;
            }
            form.Tag = name;
        }
    }

    /// <summary>
    /// 主窗口的锁定
    /// </summary>
    public class MainScreen
    {
        /// <summary>
        /// 解锁: 主窗口可操作
        /// </summary>
        public void UnLockMainScreen()
        {
            if (App.Current?.MainWindow != null)
            {
                App.Current.MainWindow.IsEnabled = true;
            }
        }
    }
}
