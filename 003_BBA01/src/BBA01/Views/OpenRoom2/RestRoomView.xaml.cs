/*
 * Handles the rest card entry panel bound to an OpenRoom2ViewModel. It focuses restInputCard
 * shortly after creation and filters keystrokes down to digit keys. Each text change clears the
 * rest error, and an empty number resets the background to white. Tab or Enter passes the number
 * to the view model's rest card query.
 */
using BBA01.ViewModels.OpenRoom2;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace BBA01.Views.OpenRoom2
{
    /// <summary>
    /// RestRoomView.xaml 的交互逻辑
    /// </summary>
    public partial class RestRoomView : UserControl
    {
        public RestRoomView(OpenRoom2ViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            // Focus is deferred by a wait of 50, since the control is not shown yet during
            // construction.
            Utility.WaitRun(50, GetRestInputCardFocus);
        }

        private void restInputCard_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.ToString().Contains("Control"))
            {
                return;
            }

            // Keys that SysChecked.IsNumber rejects by name are marked handled, so they never
            // insert text.
            if (!SysChecked.IsNumber(e.Key.ToString()))
            {
                e.Handled = true;
                return;
            }
        }

        private void restInputCard_TextChanged(object sender, TextChangedEventArgs e)
        {
            (this.DataContext as OpenRoom2ViewModel).restErrorVisible = Visibility.Collapsed;
            // The background is reset to white only once restCardNumber is null, empty or
            // whitespace.
            if (string.IsNullOrWhiteSpace((this.DataContext as OpenRoom2ViewModel).restCardNumber))
            {
                restInputCard.Background = Brushes.White;
            }
        }

        public void GetRestInputCardFocus()
        {
            try
            {
                // The visibility check stops the deferred call from focusing a box that is not on
                // screen.
                if (this.IsVisible == true)
                {
                    restInputCard.Focus();
                }
            }
            catch
            {

            }
        }

        private void restInputCard_PreviewKeyDown_1(object sender, KeyEventArgs e)
        {
            // Handling Tab or Enter stops focus from leaving the box before
            // RestCardInputOverBaseInfoQuery runs.
            if (e.Key == Key.Tab || e.Key == Key.Enter)
            {
                e.Handled = true;
                (this.DataContext as OpenRoom2ViewModel).RestCardInputOverBaseInfoQuery();
            }
        }
    }
}
