/*
 * Member verification window. Its view model can call OnCardAuthClickedEvent, which raises
 * CardAuthClicked and then closes the window with true. The input button opens VIPAuthInputView as
 * an owned dialog, and this window closes with true only when that dialog returns true. pageName
 * is kept in Tag.
 */
using System;
using System.Windows;
using BEA01.ViewModels.VIPCardPay;

namespace BEA01.Views
{
    /// <summary>
    /// 会员验证方式: 发送短信验证码, 再输入验证码
    /// </summary>
    public partial class VIPAuthMethodsView : Window
    {
        /// <summary>
        /// 验证通过 (无卡支付时)
        /// </summary>
        public event EventHandler CardAuthClicked;

        /// <summary>
        /// parentViewModel: 会员卡支付; pageName: 验证的页面; title: 标题; isNoReadCard: 无卡支付
        /// </summary>
        public VIPAuthMethodsView(object parentViewModel, string pageName, string title, bool isNoReadCard)
        {
            InitializeComponent();
            this.Title = title;
            this.Tag = pageName;
            this.DataContext = new VIPAuthMethodsViewModel(this, isNoReadCard);
        }

        public void OnCardAuthClickedEvent(EventArgs e)
        {
            // Handlers run before DialogResult closes the window.
            this.CardAuthClicked?.Invoke(this, e);
            this.DialogResult = true;
        }

        private void btnInput_Click(object sender, RoutedEventArgs e)
        {
            var input = new VIPAuthInputView { Owner = this };
            if (input.ShowDialog() == true)
            {
                this.DialogResult = true;
            }
        }
    }
}
