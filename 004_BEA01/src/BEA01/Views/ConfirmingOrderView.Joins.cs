/*
 * Confirm goes straight to the view model's ConfirmOrder. HideWindow keeps the window instance for
 * a later Show.
 */
using System.Windows;
using BEA01.ViewModels.BillOperator;

namespace BEA01.Views
{
    public partial class ConfirmingOrderView
    {
        private void ButtonConfirm_Click(object sender, RoutedEventArgs e)
        {
            ((ConfirmingOrderViewModel)DataContext).ConfirmOrder();
        }

        /// <summary>
        /// 暂不确认
        /// </summary>
        public void HideWindow()
        {
            this.Hide();
        }
    }
}
