/*
 * Shows a summary window that serves as its own data context and is filled by LoadTodaySum when
 * constructed. The mouse wheel scrolls scrollViewer1 by the raw delta.
 */
using BN_Base.ViewModel;
using System.Windows;
using System.Windows.Input;

namespace BN_Base.Views
{
    /// <summary>
    /// TodaySumView.xaml 的交互逻辑
    /// </summary>
    public partial class TodaySumView : Window
    {
        public TodaySumView()
        {
            InitializeComponent();
            DataContext = this;
            LoadTodaySum();
        }

        private void Window_KeyDown(object d, KeyEventArgs e)
        {
            // Enter reuses the button handler with null arguments, which that handler never reads.
            if (e.Key == Key.Enter)
                OperateClick(null, null);
        }

        private void OperateClick(object d, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ScrollViewer_MouseWheel(object d, MouseWheelEventArgs e)
        {
            scrollViewer1.ScrollToVerticalOffset(scrollViewer1.VerticalOffset - e.Delta);
            e.Handled = true;
        }
    }
}
