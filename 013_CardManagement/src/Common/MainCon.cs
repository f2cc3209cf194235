/*
 * Static holders for the card module: the hand cards read while opening cards, the running
 * application's version text, and a null-safe way to find the window that hosts a view.
 */
using System.Collections.Generic;
using System.Windows;
using DRAROTRA.Models;

namespace DRAROTRA
{
    /// <summary>
    /// 开牌时读到的手牌 (本次登记用)
    /// </summary>
    public static class MainCon
    {
        /// <summary>
        /// Shared, mutable list that starts empty and is filled or replaced by callers.
        /// </summary>
        public static List<HandCardDetailModel> HandCardDetailList { get; set; } = new List<HandCardDetailModel>();
    }

    /// <summary>
    /// 程序信息
    /// </summary>
    public static class AppStatus
    {
        public static string GetVersion()
        {
            // Gives empty text when there is no resource assembly or version, such as outside a
            // WPF application.
            return Application.ResourceAssembly?.GetName().Version?.ToString() ?? string.Empty;
        }
    }

    public static class ViewExtensions
    {
        /// <summary>
        /// 所在窗口
        /// </summary>
        public static Window GetParentWindow(this DependencyObject view)
        {
            // Returns null for a null view or for a view that is not placed in a window.
            return view == null ? null : Window.GetWindow(view);
        }
    }
}
