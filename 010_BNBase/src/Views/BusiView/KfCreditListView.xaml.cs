/*
 * Dialog window driven by a KfCreditListViewModel that receives the window and the caller's
 * dynamic object. Escape and the close button end the dialog with false. OnCloseFunc ends it with
 * true.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BN_Base.ViewModels.KfCredit;

namespace BN_Base.Views
{
    /// <summary>
    /// KfCreditListView.xaml 的交互逻辑
    /// </summary>
    public partial class KfCreditListView : Window
    {
        public KfCreditListView(dynamic vm)
        {
            InitializeComponent();

            // vm is dynamic, so mismatches in the object passed through are found only at run
            // time.
            this.DataContext = new KfCreditListViewModel(this, vm);
            this.Loaded += delegate
            {
                // The named snackbar is linked back to this window once Loaded fires.
                kfCreditListSnackeBar.PseudoParent = this;
            };
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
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

        /// <summary>
        /// Public, so code holding this window can end ShowDialog with true.
        /// </summary>
        public void OnCloseFunc()
        {
            this.DialogResult = true;
        }
    }
}
