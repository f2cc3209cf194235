/*
 * Password prompt: OK sets DialogResult true, and the caller then reads password.
 */
using System.Windows;

namespace MemberCtrl.Views.Pop
{
    /// <summary>
    /// 输入密码
    /// </summary>
    public partial class getPassWordView : Window
    {
        public getPassWordView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 输入的密码
        /// </summary>
        public string password => pwd.Password;

        private void btn_ok_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
