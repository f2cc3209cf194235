/*
 * Shows a password entry dialog for a given card id, with a view model built from this window, and
 * focuses the password box once the window has loaded. GetInputFocus waits 300 ms on a pool
 * thread. It then switches to the UI thread, hides the snackbar if it is showing and focuses the
 * password box.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using BN_Base;
using MaterialDesignThemes.Wpf;

namespace BEA01.Views
{
    /// <summary>
    /// Interaction logic for VIPPasswordView.xaml
    /// </summary>
    public partial class VIPPasswordView : Window
    {
        public string cardId { get; set; }

        public VIPPasswordView(string cardId)
        {
            InitializeComponent();
            this.cardId = cardId;
            this.DataContext = new BEA01.ViewModels.VIPCardPay.VIPPasswordViewModel(this);
            this.Loaded += VIPPassword_Loaded;
        }

        /// <summary>
        /// 窗口关闭
        /// </summary>
        public void OnCloseWindow()
        {            
            this.Close();
        }

        /// <summary>
        /// 输入框获取焦点
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private void VIPPassword_Loaded(object d, RoutedEventArgs e)
        {
            GetInputFocus();
        }



        /// <summary>
        /// 输入框获取焦点
        /// </summary>
        public void GetInputFocus()
        {
            // The delay runs on a thread-pool thread, so the UI thread stays responsive during the
            // 300 ms wait.
            System.Threading.ThreadPool.QueueUserWorkItem((state) =>
            {
                Thread.Sleep(300);
                // Controls may only be touched on the UI thread, so the snackbar and focus changes
                // go through Dispatcher.Invoke.
                Dispatcher.Invoke(() =>
                {
                    if (vipPasswordSnackeBar.IsActive)
                    {
                        vipPasswordSnackeBar.IsActive = false;
                    }
                    // Focusable is set first because Focus has no effect on an element that cannot
                    // take focus.
                    text_password.Focusable = true;
                    text_password.Focus();
                });
            });
        }
    }

}
