using System.Windows;

namespace T_BuffetCtrl.Views
{
    /// <summary>
    /// 自助餐的弹出窗口, 以 Content 承载消息
    /// </summary>
    public class BN_Window : Window
    {
        public BN_Window()
        {
            // The popup sizes to its message, opens centred, cannot be resized and stays above
            // other windows.
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.ResizeMode = ResizeMode.NoResize;
            this.Topmost = true;
        }
    }
}
