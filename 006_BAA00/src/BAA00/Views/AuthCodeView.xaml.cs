/*
 * Code-behind for the authorization window, which sets a new AuthCodeViewModel that owns this
 * window as its data context.
 */
using System.Windows;
using BAA00.ViewModels;

namespace BAA00.Views
{
    /// <summary>
    /// AuthCodeView.xaml 的交互逻辑
    /// </summary>
    public partial class AuthCodeView : Window
    {
        public AuthCodeView()
        {
            InitializeComponent();
            this.DataContext = new AuthCodeViewModel(this);
        }

        /// <summary>
        /// Closes only this window, while OnCloseFunc shuts down the whole application.
        /// </summary>
        private void CloseFunc(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        public void OnCloseFunc()
        {
            Application.Current.Shutdown();
        }
    }
}
