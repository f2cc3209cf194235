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
                window.DialogResult = result;
            }
            catch (InvalidOperationException)
            {
                window.Close();
            }
        }
    }
}
