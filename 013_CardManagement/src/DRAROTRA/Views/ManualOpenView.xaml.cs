/*
 * Window for opening a hand card by a typed number. It registers itself with App.OpenForm, binds a
 * ManualOpenViewModel built with the given mode, starts the model's reading on construction and
 * stops it when the window closes. Enter in the input or the confirm button runs the model's enter
 * command with "HandCard", then selects and refocuses the input so the next number overwrites it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using MaterialDesignThemes.Wpf;
using DRAROTRA.ViewModels.ManualOpen;

namespace DRAROTRA.Views
{
    /// <summary>
    /// ManualOpenView.xaml 的交互逻辑
    /// </summary>
    public partial class ManualOpenView : Window
    {
        public ManualOpenView(int mode = 0)
        {
            InitializeComponent();
            manualOpenViewSnackeBar.MessageQueue = new SnackbarMessageQueue(TimeSpan.FromSeconds(5));
            App.OpenForm(this, "ManualOpenView");
            var viewModel = new ManualOpenViewModel(this, mode);
            this.DataContext = viewModel;
            viewModel.StartReading();
            // Pairs with StartReading above, so reading ends however the window is closed.
            this.Closed += delegate { viewModel.StopReading(); };
            
        }

        private void KeyUp_Enter(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                btnConfirm_Click(null, null);
            }
        }

        private void btn_Close_Click(object sender, RoutedEventArgs e)
        {
            OnCloseFunc();
        }

        public void OnCloseFunc()
        {
            this.Close();
        }

        private void ResetFocus(object sender, MouseButtonEventArgs e)
        {
            GetInputFocus();
        }

        public void GetInputFocus()
        {
            // Focus is requested only when the box does not already hold it, so clicking inside
            // the box leaves the caret where it is.
            if(newCardNo.IsFocused==false)
                QuerySyFunc();
        }

        private void QuerySyFunc()
        {
            newCardNo.Focus();
        }

        /// <summary>
        /// 以录入的手牌开牌
        /// </summary>
        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            (this.DataContext as ManualOpenViewModel)?.OnListenEnterCommand.Execute("HandCard");
            newCardNo.SelectAll();
            QuerySyFunc();
        }
    }
}
