/*
 * Shows bill data in a window that can be dragged. The constructor publishes this instance as
 * Comm.Common.SyncDlg so other code can reach it.
 */
using BN_Base.Views;
using BN_Base.ViewModels;
using System.Windows;
using System.Windows.Input;

namespace BN_Base.Views
{
    public partial class SyncDisplayView : Window
    {
        public SyncDisplayView()
        {
            InitializeComponent();
            DataContext = new SyncDisplayViewModel(this);
            Comm.Common.SyncDlg = this;  //型態 0:暫存、1:結帳、 2:改格式
        }

        private void Window_MouseDown(object sender, RoutedEventArgs e)
        {
            if (Mouse.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }

        // 設置顳示之帳單資料
        public void SetSettleAccount(object data)
        {
            // The call is run through the Dispatcher, so callers on other threads can pass data
            // safely. It is handed to the view model as dynamic.
            Dispatcher.Invoke(() => ((SyncDisplayViewModel)DataContext).SetSettleAccount((dynamic)data));
        }

        private void ScrollViewer_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta);
            e.Handled = true;
        }
    }
}
