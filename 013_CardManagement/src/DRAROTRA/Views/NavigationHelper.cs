using System.Windows;

namespace DRAROTRA.Views
{
    /// <summary>
    /// 窗口切换
    /// </summary>
    public static class NavigationHelper
    {
        /// <summary>
        /// 在 owner 之上显示 view（模态）
        /// </summary>
        public static bool? CoverView(Window owner, Window view)
        {
            // Owner is set before ShowDialog. The result is true, false or null, as set by the
            // dialog.
            view.Owner = owner;
            return view.ShowDialog();
        }
    }
}
