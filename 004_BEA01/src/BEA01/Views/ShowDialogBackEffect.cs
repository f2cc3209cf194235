/*
 * A single shared instance whose hideGaussianBlur removes any effect from the application's main
 * window, and does nothing when there is no application or no main window.
 */
using System.Windows;

namespace BEA01.Views
{
    /// <summary>
    /// 对话框关闭时去掉主窗口的模糊
    /// </summary>
    public class ShowDialogBackEffect
    {
        public static ShowDialogBackEffect Instance { get; } = new ShowDialogBackEffect();

        public void hideGaussianBlur()
        {
            Window main = Application.Current?.MainWindow;
            if (main != null)
            {
                main.Effect = null;
            }
        }
    }
}
