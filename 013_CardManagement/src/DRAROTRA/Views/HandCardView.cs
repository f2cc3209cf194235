/*
 * Opens the hand card change window and binds it to its view model. It also puts the card reader
 * into read mode, so cards read while the window is open go to that view model.
 */
using System.Windows;
using System.Windows.Input;
using BN_Utils.Utils.HandCard;
using DRAROTRA.ViewModels.ChangeHandCard;

namespace DRAROTRA.Views
{
    /// <summary>
    /// ChangeHandCardView.xaml 的交互逻辑
    /// </summary>
    public partial class ChangeHandCardView : Window
    {
        /// <summary>
        /// 更换手牌
        /// </summary>
        public ChangeHandCardView()
        {
            InitializeComponent();
            var viewModel = new ChangeHandCardViewModel(this);
            this.DataContext = viewModel;
            //读卡: 读到手牌后交给视图模型
            ActDllHandler.SetReadMode(viewModel);
            // Stops read mode whenever the window closes, by any path, so later reads no longer
            // reach this view model.
            this.Closed += delegate { ActDllHandler.StopReadMode(); };
            OldCardNo.Focus();
        }

        private void OldOperatorIdNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                OnCloseFunc();
            }
        }

        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {

        }
        private void btn_Close_Click(object sender, RoutedEventArgs e)
        {
            OnCloseFunc();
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
