/*
 * Dialog window whose content is handled by a KfCancelViewModel built from the window and the
 * caller's dynamic object. Escape or the close button ends it with false, and OnCloseFunc ends it
 * with true.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BN_Base.ViewModels.KfCancel;

namespace BN_Base.Views
{
    /// <summary>
    /// KfCancelList.xaml 的交互逻辑
    /// </summary>
    public partial class KfCancelList : Window
    {
        public KfCancelList(dynamic vm)
        {
            InitializeComponent();

            // The vm argument is passed through untyped, so the compiler cannot check its shape.
            this.DataContext = new KfCancelViewModel(this, vm);
            this.Loaded += delegate
            {
                kfCreditListSnackeBar.PseudoParent = this;
            };
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Escape is handled; other keys are left to the controls.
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
        /// Public, so code holding this window can close it with a true result.
        /// </summary>
        public void OnCloseFunc()
        {
            this.DialogResult = true;
        }
    }
}
