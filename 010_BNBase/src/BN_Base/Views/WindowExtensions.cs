/*
 * Extension helpers for WPF windows: closing with a result, dragging and minimizing. The last two
 * hang off a view model, so commands can call them with the window passed in.
 */
using System;
using System.Windows;

namespace BN_Base.Views
{
    public static class WindowExtensions
    {
        /// <summary>
        /// 关闭窗口; 以对话框打开时 result 为 DialogResult
        /// </summary>
        public static void closeWindow(this Window window, bool result)
        {
            try
            {
                // Setting DialogResult closes a window that was opened with ShowDialog. On a
                // window opened with Show, WPF throws InvalidOperationException, and the window is
                // then closed without a result.
                window.DialogResult = result;
            }
            catch (InvalidOperationException)
            {
                window.Close();
            }
        }

        /// <summary>
        /// 拖动窗口
        /// </summary>
        public static void MoveWindow(this ViewModels.BaseViewModel viewModel, Window window)
        {
            // WPF's DragMove requires the left mouse button to be held down, so call this from a
            // mouse-down handler.
            window.DragMove();
        }

        /// <summary>
        /// 最小化窗口
        /// </summary>
        public static void MinSizeWindow(this ViewModels.BaseViewModel viewModel, Window window)
        {
            window.WindowState = WindowState.Minimized;
        }
    }
}
