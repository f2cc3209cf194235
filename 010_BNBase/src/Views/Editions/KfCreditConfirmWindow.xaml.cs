/*
 * Confirmation window for the credit list. It binds to the KfCreditListViewModel passed in and
 * closes from its close button.
 */
using System.Windows;
using BN_Base.ViewModels.KfCredit;

namespace BN_Base.Views
{
    /// <summary>
    /// 挂账清单确认
    /// </summary>
    public partial class KfCreditConfirmWindow : Window
    {
        public KfCreditConfirmWindow(KfCreditListViewModel vm)
        {
            InitializeComponent();
            this.DataContext = vm;
        }

        private void OnClickClose(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
