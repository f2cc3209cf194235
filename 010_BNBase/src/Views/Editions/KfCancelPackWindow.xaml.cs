/*
 * Detail window for one cancelled-order record. It binds directly to the KfCancelModel rather than
 * to the list view model it is given, and closes from its close button.
 */
using System.Windows;
using BN_Base.Model;
using BN_Base.ViewModels.KfCancel;

namespace BN_Base.Views
{
    /// <summary>
    /// 一条撤单记录
    /// </summary>
    public partial class KfCancelPackWindow : Window
    {
        public KfCancelPackWindow(KfCancelViewModel vm, KfCancelModel model)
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
