/*
 * Captcha input window whose view model is given this window; OnCancelCaptcha closes it with a
 * false result.
 */
using System.Windows;
using BEA01.ViewModels.VIPCardPay;

namespace BEA01.Views
{
    /// <summary>
    /// 输入会员的短信验证码
    /// </summary>
    public partial class VIPAuthInputView : Window
    {
        public VIPAuthInputView()
        {
            InitializeComponent();
            this.DataContext = new VIPAuthInputViewModel(this);
        }

        /// <summary>
        /// 放弃输入验证码
        /// </summary>
        public void OnCancelCaptcha()
        {
            // Setting DialogResult closes the window, so the caller's ShowDialog returns false.
            this.DialogResult = false;
        }
    }
}
