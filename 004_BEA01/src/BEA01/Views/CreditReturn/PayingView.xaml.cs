/*
 * Hosts a payment-in-progress dialog whose view model is built once the window has loaded, from
 * this window and the caller's request object. SetNotify shows progress text, and the two close
 * methods set the dialog result to true or false before closing, so a ShowDialog caller can read
 * the outcome.
 */
using BN_Base;
using MessageBoxDlg;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using BEA01.ViewModels.BillOperator;

namespace BEA01.Views.CreditReturn
{
    /// <summary>
    /// Interaction logic for PayingView.xaml
    /// </summary>
    public partial class PayingView : Window
    {
        public object payRes { get; set; }

        public PayingView(object req)
        {
            InitializeComponent();
            // The view model is created on Loaded rather than in the constructor, so it is
            // attached only after the window's XAML tree exists.
            this.Loaded += (s, e) => this.DataContext = new PayingViewModel(this, req);
        }

        /// <summary>
        /// 窗口关闭
        /// </summary>
        public void OnCloseAsTrue()
        {
            this.DialogResult = true;
            this.Close();
        }
        /// <summary>
        /// 窗口关闭
        /// </summary>
        public void OnCloseAsFalse()
        {
            this.DialogResult = false;
            this.Close();
        }

        private void btn_cancel_Click(object d, RoutedEventArgs e)
        {
            OnCloseAsFalse();
        }

        /// <summary>
        /// 支付过程的提示
        /// </summary>
        public void SetNotify(string msg)
        {
            // Dispatcher.Invoke runs the update on the UI thread and blocks until the text is set,
            // so worker threads can call this method.
            this.Dispatcher.Invoke(() => this.tbNotify.Text = msg);
        }
    }


}
