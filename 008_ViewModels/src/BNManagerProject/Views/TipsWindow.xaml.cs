/*
 * Notice window for one NoticeModel, which can be placed at the bottom right corner of the work
 * area.
 */
using System.Windows;
using BNManagerProject.Models;

namespace BNManagerProject.Views
{
    /// <summary>
    /// 一条通知的提示窗口
    /// </summary>
    public partial class TipsWindow : Window
    {
        public TipsWindow(NoticeModel model)
        {
            InitializeComponent();
            this.DataContext = model;
        }

        /// <summary>
        /// 在屏幕右下角显示
        /// </summary>
        public void AISYnOIPa1()
        {
            // Manual is needed, or the Left and Top values set below are ignored.
            this.WindowStartupLocation = WindowStartupLocation.Manual;
            // The position is set in Loaded because ActualWidth and ActualHeight are 0 before
            // layout; e.g. work area right 1920 and width 300 give Left 1620. The work area
            // excludes the taskbar.
            this.Loaded += (s, e) =>
            {
                this.Left = SystemParameters.WorkArea.Right - this.ActualWidth;
                this.Top = SystemParameters.WorkArea.Bottom - this.ActualHeight;
            };
            this.Show();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
