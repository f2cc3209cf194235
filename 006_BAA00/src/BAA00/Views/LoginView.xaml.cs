/*
 * Code-behind for the login window, which sets a LoginViewModel as its data context and moves
 * focus when Tab is pressed. Focus goes to the user name box while that box is empty and to the
 * password box otherwise.
 */
using System.Windows;
using System.Windows.Input;
using Login2;

namespace BAA00.Views
{
    /// <summary>
    /// LoginView.xaml 的交互逻辑
    /// </summary>
    public partial class LoginView : Window
    {
        public LoginView()
        {
            InitializeComponent();
            this.DataContext = new LoginViewModel(this);
            this.KeyDown += LoginView_KeyDown;
        }

        /// <summary>
        /// The close handler ends the whole application, not just this window.
        /// </summary>
        private void CloseFunc(object sender, RoutedEventArgs e)
        {
            this.OnCloseFunc();
        }

        public void OnCloseFunc()
        {
            Application.Current.Shutdown();
        }

        private void LoginView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
                this.GetInputFocus();
            }
        }

        public void GetInputFocus()
        {
            if (this.txtUserName.Text.Length == 0)
            {
                this.txtUserName.Focus();
            }
            else
            {
                this.text_password.Focus();
            }
        }
    }
}
