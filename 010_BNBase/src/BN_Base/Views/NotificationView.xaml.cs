/*
 * Window code-behind that binds a NotificationViewModel, handing it the window itself, and closes
 * on Enter or the close button, both routed through OnCloseWindow.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BN_Base.Views {
    /// <summary>
    /// NotificationView.xaml 的交互逻辑
    /// </summary>
    public partial class NotificationView :Window {
        public NotificationView() {
            InitializeComponent();
            this.DataContext = new ViewModels.NotificationViewModel(this);
        }

        void Window_KeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Enter) {
                // Hide the message
                this.OnCloseWindow();
            }
        }

        private void OnClickCloseBtn(object sender, RoutedEventArgs e) {
            // Hide the message
            this.OnCloseWindow();
        }

        /// <summary>
        /// 窗口关闭方法
        /// </summary>
        public void OnCloseWindow() {
            Close();
        }
    }
}
