/*
 * Deposit-order dialog whose content is handled by a DepositHisViewModel given the window. Escape
 * and the close button are the only ways this code closes it, and both end the dialog with false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BN_Base.Views
{
    /// <summary>
    /// 客服存款订单
    /// </summary>
    public partial class KfDepositHisView : Window
    {
        public KfDepositHisView()
        {
            InitializeComponent();
            this.DataContext = new ViewModels.KfDepositHis.DepositHisViewModel(this);
            this.Loaded += delegate
            {
                // Links the named snackbar to this window once it has loaded.
                depositHisSnackeBar.PseudoParent = this;
            };
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Escape is handled; other keys reach the controls unchanged.
            if (e.Key == Key.Escape)
            {
                this.DialogResult = false;
                return;
            }
        }

        private void btn_close_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
