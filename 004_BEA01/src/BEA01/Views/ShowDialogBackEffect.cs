using System.Windows;
using System.Windows.Media.Effects;

namespace BEA01.Views
{
    /// <summary>
    /// 对话框打开时主窗口模糊
    /// </summary>
    public class ShowDialogBackEffect
    {
        public static ShowDialogBackEffect Instance { get; } = new ShowDialogBackEffect();

        public void showGaussianBlur()
        {
            Window main = Application.Current?.MainWindow;
            if (main != null)
            {
                main.Effect = new BlurEffect { Radius = 4 };
            }
        }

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
