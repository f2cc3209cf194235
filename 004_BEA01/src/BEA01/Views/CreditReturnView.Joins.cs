/*
 * Ties the window's lifetime to its view model: Loaded calls Start and Closed calls OnCloseWindow,
 * each through a cast.
 */
using System.Windows;
using BEA01.ViewModels.CreditReturn;

namespace BEA01.Views
{
    public partial class CreditReturnView
    {
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ((CreditReturnViewModel)DataContext).Start();
        }

        private void Window_Closed(object sender, System.EventArgs e)
        {
            ((CreditReturnViewModel)DataContext).OnCloseWindow();
        }
    }
}
