/*
 * Window code-behind for a credit return that binds a new CreditReturnViewModel to itself; the
 * cancel button lets the view model run its close logic before the window closes.
 */
using System.Windows;
using System.Windows.Input;
using BCA01;
using BEA01.ViewModels.CreditReturn;

namespace BEA01.Views
{
    /// <summary>
    /// CreditReturnView.xaml 的交互逻辑
    /// </summary>
    public partial class CreditReturnView : Window
    {
        public CreditReturnView()
        {
            InitializeComponent();
            DataContext = new CreditReturnViewModel(this);
        }

        /// <summary>
        /// Key presses reach this handler, but nothing is done with them.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
        }

        void Btn_cancel_Click(object sender, RoutedEventArgs e)
        {
            ((CreditReturnViewModel) DataContext).OnCloseWindow();
            this.Close();
        }
    }
}
