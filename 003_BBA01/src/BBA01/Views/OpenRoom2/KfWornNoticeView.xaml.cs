/*
 * Shows a window with a supplied message that the user can minimize or close.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace BBA01.Views.OpenRoom2
{
    /// <summary>
    /// KfWornNoticeView.xaml 的交互逻辑
    /// </summary>
    public partial class KfWornNoticeView : Window
    {
        double topFrom = 0;
        public double TopFrom { get => topFrom; set => topFrom = value; }

        public KfWornNoticeView(string msg)
        {
            this.InitializeComponent();
            // The window is added to the shared dialog stack as soon as it is built, before its
            // text is filled in.
            DirectoryPageCacheView.pageDialogStack.Add(this);
            // Set after InitializeComponent, since the named notice element exists only once the
            // XAML has loaded.
            this.notice.Text = msg;
        }
        private void BtnMin_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        private void btn_close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
