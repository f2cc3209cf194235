/*
 * A modal payment window whose result is payRes. Each close method sets payRes and DialogResult to
 * the same true or false and then closes the window, so a caller that opened it with ShowDialog
 * can read either value afterwards.
 */
using System.Windows;
using BN_Utils.Utils;

namespace BBA01.Views
{
    /// <summary>
    /// PayingView.xaml 的交互逻辑
    /// </summary>
    public partial class PayingView : Window
    {
        // 此视图的输出结果
        public dynamic payRes { get; set; } = null;

        public PayingView(dynamic req)
        {
            this.InitializeComponent();
        }

        // 点击取消按钮时的调用方法
        public void OnCloseAsTrue()
        {
            // 关闭结果
            this.payRes = true;

            // DialogResult is set after payRes, so payRes already holds the matching value when
            // the dialog ends.
            this.DialogResult = true;
            this.Close();
        }

        public void OnCloseAsFalse()
        {
            // 关闭结果
            this.payRes = false;

            this.DialogResult = false;
            this.Close();
        }

        private void BtnCancel_Click(dynamic e, RoutedEventArgs m)
        {
        }
    }
}
