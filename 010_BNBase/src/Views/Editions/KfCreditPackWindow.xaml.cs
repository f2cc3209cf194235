/*
 * Detail window for one credit record. It binds straight to its KfCreditListModel, and the list
 * view model passed in is not its data context.
 */
using System.Windows;
using BN_Base.Model;
using BN_Base.ViewModels.KfCredit;

namespace BN_Base.Views
{
    /// <summary>
    /// 一条挂账记录
    /// </summary>
    public partial class KfCreditPackWindow : Window
    {
        public KfCreditPackWindow(KfCreditListViewModel vm, KfCreditListModel model)
        {
            InitializeComponent();
            this.DataContext = model;
        }

        private void OnClickClose(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
