/*
 * Searches the visual trees of all open windows for a control of a given type, including
 * subclasses. The search runs on the UI dispatcher.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace BN_Utils.Utils
{
    /// <summary>
    /// 界面元素查询
    /// </summary>
    public static class XamlFunc
    {
        /// <summary>
        /// 已打开的窗口中是否有该类型的控件
        /// </summary>
        public static bool ContainsUserControl(Type type)
        {
            Application app = Application.Current;
            if (app == null)
            {
                return false;
            }
            // Windows and visual trees may only be read on the UI thread, so the search is
            // marshalled there and waited for.
            return app.Dispatcher.Invoke(() =>
            {
                foreach (Window window in app.Windows)
                {
                    if (Contains(window, type))
                    {
                        return true;
                    }
                }
                return false;
            });
        }

        private static bool Contains(DependencyObject parent, Type type)
        {
            if (type.IsInstanceOfType(parent))
            {
                return true;
            }
            // Depth-first search that stops at the first match; children are walked only for
            // Visual objects.
            int count = parent is Visual ? VisualTreeHelper.GetChildrenCount(parent) : 0;
            for (int i = 0; i < count; i++)
            {
                if (Contains(VisualTreeHelper.GetChild(parent, i), type))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
