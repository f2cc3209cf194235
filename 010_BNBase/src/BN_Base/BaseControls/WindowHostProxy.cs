using System.Windows;

namespace BN_Base.BaseControls
{
    /// <summary>
    /// 视图的宿主窗口
    /// </summary>
    public class WindowHostProxy
    {
        private readonly DependencyObject view;

        public WindowHostProxy(DependencyObject view)
        {
            this.view = view;
        }

        /// <summary>
        /// 视图所在的 LocalWindow; 视图在其他窗口 (如主窗口) 中时, 一个代它锁屏的 LocalWindow
        /// </summary>
        public Window HostWindow => (view == null ? null : Window.GetWindow(view)) as LocalWindow ?? new LocalWindow();
    }
}
