/*
 * Overlay content that waits one second after it loads and then closes the window that hosts it.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace BDA01.Views
{
    /// <summary>
    /// 遮罩层的内容: 显示进度文字, 一秒后关闭所在的遮罩窗口
    /// </summary>
    public partial class CoverContentView : UserControl
    {
        public CoverContentView()
        {
            InitializeComponent();
        }

        private async void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            // GetWindow gives null when the control has no hosting window, and the close is then
            // skipped.
            Window.GetWindow(this)?.Close();
        }
    }
}
