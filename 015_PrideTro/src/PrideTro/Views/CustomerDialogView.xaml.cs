/*
 * Code-behind for a user control whose DataContext must be a FuncMethodViewModel.
 */
using PrideTro.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace PrideTro.Views
{
    /// <summary>
    /// 取号画面 (DataContext 为 FuncMethodViewModel)
    /// </summary>
    public partial class CustomerDialogView : UserControl
    {
        public CustomerDialogView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// WPF cannot bind PasswordBox.Password, so each edit is copied into the view-model's
        /// LoginInfo["UserPwd"] here. The cast throws if DataContext is any other type.
        /// </summary>
        private void Password_Changed(object sender, RoutedEventArgs e)
        {
            ((FuncMethodViewModel)this.DataContext).vm.LoginInfo["UserPwd"] = ((PasswordBox)sender).Password;
        }
    }
}
