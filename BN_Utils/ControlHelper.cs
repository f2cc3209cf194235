/*
 * Builds the busy-indicator content: an indeterminate progress bar, 200 by 8, created fresh on
 * each call.
 */
namespace BN_Utils
{
    /// <summary>
    /// 忙碌遮罩的内容
    /// </summary>
    public static class ControlHelper
    {
        public static object CreateProgressDialog()
        {
            return new System.Windows.Controls.ProgressBar { IsIndeterminate = true, Width = 200, Height = 8 };
        }
    }
}
