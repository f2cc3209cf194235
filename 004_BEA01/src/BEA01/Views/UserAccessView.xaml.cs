/*
 * Authorization dialog: OK checks the entered user and password with BaseViewModel.AuthOperation,
 * and only on success keeps the password for the caller and closes with true.
 */
using System.Windows;
using BN_Base.ViewModels;

namespace BEA01.Views
{
    /// <summary>
    /// 授权: 授权人与密码经登录服务验证 (整单优惠前)
    /// </summary>
    public partial class UserAccessView : Window
    {
        public UserAccessView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 通过验证的密码
        /// </summary>
        public string Password { get; private set; }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var res = BaseViewModel.AuthOperation(this.tbUser.Text, this.pbPassword.Password);
            if (!(bool)res["ok"])
            {
                // A failure keeps the dialog open and shows the returned msg, or 授权失败 when msg is
                // empty or is not a string.
                this.tbError.Text = string.IsNullOrEmpty(res["msg"] as string) ? "授权失败" : (string)res["msg"];
                return;
            }
            this.Password = this.pbPassword.Password;
            this.DialogResult = true;
        }
    }
}
