/*
 * Hosts a VIP card payment dialog whose view model is created in the constructor from this window,
 * the payment model, the request dictionary and the parent view model. Both close paths end with a
 * false dialog result. OnCloseWindow first cancels a captcha view held in
 * BalanceCaptchaView.Instance, and OnCloseWindowAsFailed skips that step. Enter presses in the
 * input box are marked handled, and GetInputFocus moves focus into that box.
 */
using BEA01.ViewModels.CreditReturn;
using BN_Base;
using BN_Utils.Utils;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace BEA01.Views.CreditReturn
{
    /// <summary>
    /// Interaction logic for VIPCardPayView.xaml
    /// </summary>
    public partial class VIPCardPayView : Window
    {
        public object payRes { get; set; }

        public VIPCardPayView(object payModel, Dictionary<string, object> req,object parentViewModel)
        {
            InitializeComponent();

            this.DataContext = new VIPCardPayViewModel(this, payModel, req,parentViewModel);
        }

        private void input_pay_money_KeyUp(object d, KeyEventArgs e)
        {

        }

        public void SetMemberReadingCard()
        {
            this.Dispatcher.Invoke(() => { });
        }

        private void btn_cancel_Click(object d, RoutedEventArgs e)
        {
            this.OnCloseWindow();
        }

        /// <summary>
        /// 窗口关闭
        /// </summary>
        public void OnCloseWindow()
        {
            // Instance is null when no captcha view is held, and then only this dialog closes.
            if (BalanceCaptchaView.Instance != null)
            {
                BalanceCaptchaView.Instance.OnCancelCaptcha();
            }
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// 窗口关闭
        /// </summary>
        public void OnCloseWindowAsFailed()
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// 输入框获取焦点
        /// </summary>
        public void GetInputFocus()
        {
            // Focusable is set first because Focus has no effect on an element that cannot take
            // focus.
            inputText.Focusable = true;
            inputText.Focus();
        }

        private void input_KeyUp(object d, KeyEventArgs e)
        {
            // Marking Enter as handled stops the key event from routing on to parent elements.
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
            }


        }

        private void input_TextInput(object d, TextCompositionEventArgs e)
        {
            // A carriage return arrives as text input when Enter is pressed, and marking it
            // handled stops that input from routing further.
            if (e.Text == "\r")
            {
                e.Handled = true;
            }

        }
    }


}
