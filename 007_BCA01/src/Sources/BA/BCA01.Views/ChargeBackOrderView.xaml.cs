/*
 * A window whose ChargeBackOrderModel, aliased here as ChargeBackOrderViewModel, receives a
 * callback that closes the window. The close button calls the same OnCloseFunc.
 */
using System.Windows;
using System.Windows.Controls;
using BCA01.ViewModels;
using ChargeBackOrderViewModel = BCA01.Models.ChargeBackOrderModel;

namespace BCA01.Views
{
    /// <summary>
    /// ChargeBackOrderView.xaml 的交互逻辑
    /// </summary>
    public partial class ChargeBackOrderView : Window
    {
        public ChargeBackOrderView()
        {
            // The lambda ignores its argument and closes this window, so the model can end the
            // dialog without holding a reference to the Window.
            this.DataContext = new

                              {
                                  vm = new ChargeBackOrderViewModel(o => this.OnCloseFunc())
                              };
            this.InitializeComponent();
        }

        private void Btn_close_Click(object sender, RoutedEventArgs e) => this.OnCloseFunc();

        public void OnCloseFunc() => this.Close();
    }
}
