/*
 * Error alert window whose OK button handler only closes it.
 */
using System.Windows;

namespace BN_Base.Views
{
    /// <summary>
    /// 错误提示窗: ErrMsg 显示消息
    /// </summary>
    public partial class ErrMsgAlert : Window
    {
        public ErrMsgAlert()
        {
            // InitializeComponent loads the window's XAML and must run before the window is used.
            InitializeComponent();
        }

        private void OnClickOk(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
