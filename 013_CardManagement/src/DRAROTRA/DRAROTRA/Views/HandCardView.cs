using System.Windows;
using System.Windows.Input;
using DRAROTRA.Models;
using BN_Base;
using BN_Utils;
using Newtonsoft.Json;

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
