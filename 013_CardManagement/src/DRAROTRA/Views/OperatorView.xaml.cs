/*
 * Shows the operator window for one card number and hands the window and the number to its view
 * model; the close button and Enter in the operator field both close it through OnCloseFunc.
 */
using System.Windows;
using System.Windows.Input;

namespace DRAROTRA.Views
{
    /// <summary>
    /// OperatorView.xaml 的交互逻辑
    /// </summary>
    public partial class OperatorView : Window
    {
        public OperatorView(string cardNo) 
        {
            InitializeComponent();
            this.DataContext = new DRAROTRA.ViewModels.HandOperator.OperatorViewModel(this, cardNo);
        }
        private void OldOperatorIdNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                OnCloseFunc();
            }
        }

        private void btn_Close_Click(object sender, RoutedEventArgs e)
        {
            OnCloseFunc();
        }

        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {

        }
        /// <summary>
        /// 关闭窗口前操作
        /// </summary>
        public void OnCloseFunc()
        {
            this.Close();
        }
    }
}
