/*
 * Window helpers: the main window used as owner, a collection of open dialogs that drops each one
 * when it closes, and a mouse wheel relay that scrolls a chosen scroll viewer. Begin records the
 * target and the wheel delta, then dispatches at once.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BBA01
{
    /// <summary>
    /// 主窗口 (模块窗口的所有者)
    /// </summary>
    public static class EventButler
    {
        public class MainWin
        {
            public Window View
            {
                get
                {
                    Window main = Application.Current?.MainWindow;
                    // Null while there is no main window or it has not finished loading.
                    return main != null && main.IsLoaded ? main : null;
                }
            }
        }

        public static MainWin MainWinViewModel { get; } = new MainWin();
    }

    /// <summary>
    /// 打开中的弹出窗口 (关闭时移出)
    /// </summary>
    public static class DirectoryPageCacheView
    {
        public class DialogStack : Collection<Window>
        {
            protected override void InsertItem(int index, Window item)
            {
                base.InsertItem(index, item);
                // Each insert adds its own Closed handler that removes the window, so callers need
                // not remove closed dialogs themselves.
                item.Closed += (s, e) => Remove(item);
            }
        }

        public static DialogStack pageDialogStack { get; } = new DialogStack();
    }

    /// <summary>
    /// 把鼠标滚轮交给指定的滚动区域
    /// </summary>
    public static class MouseWheelDispatcher
    {
        /// <summary>
        /// 是否有未交出的滚动
        /// </summary>
        public static bool hasMouseWheel { get; private set; }

        private static ScrollViewer target;
        private static int delta;

        public static void Begin(object sender, MouseWheelEventArgs e, ScrollViewer scrollViewer)
        {
            target = scrollViewer;
            delta = e.Delta;
            hasMouseWheel = true;
            DipatchMouseWheel(sender, e);
        }

        public static void DipatchMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (target != null && hasMouseWheel)
            {
                // Wheel delta is positive when scrolling up, so subtracting it moves toward the
                // top; e.g. delta 120 reduces the offset by 120.
                target.ScrollToVerticalOffset(target.VerticalOffset - delta);
            }
            // Cleared even when no target is set, so a second dispatch without a new Begin does
            // nothing.
            hasMouseWheel = false;
        }
    }
}
