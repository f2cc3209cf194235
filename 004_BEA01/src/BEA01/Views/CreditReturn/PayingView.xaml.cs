using BEA01.Helpers;
using BEA01.Utils;
using BN_Base;
using BN_Utils.Exts;
using MessageBoxDlg;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Utility.Tool.Base;
using Utility.Tool.Interface;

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
    }


}
