/*
 * Shows a transfer list bound to a TransferListViewModel that is given this window. Both Enter and
 * the operate button close the window.
 */
using BN_Base.ViewModel;
using System.Windows;
using System.Windows.Input;

namespace BN_Base.Views
{
    /// <summary>
    /// TransferListView.xaml 的交互逻辑
    /// </summary>
    public partial class TransferListView : Window
    {
        public TransferListView()
        {
            InitializeComponent();
            DataContext = new ViewModels.TransferList.TransferListViewModel(this);
        }

        private void Window_KeyDown(object d, KeyEventArgs e)
        {
            // Null arguments are fine here because OperateClick ignores them.
            if (e.Key == Key.Enter)
                OperateClick(null, null);
        }

        private void OperateClick(object d, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
