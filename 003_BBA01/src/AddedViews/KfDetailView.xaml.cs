/*
 * Room detail window for a room uid; like the credit window, it offers its view model an HTTP
 * helper and an OK message box.
 */
using System.Windows;
using System.Windows.Controls;
using BBA01.ViewModels.KfMode;

namespace BBA01.Views.OpenRoom2
{
    /// <summary>
    /// KfDetailView.xaml 的交互逻辑
    /// </summary>
    public partial class KfDetailView : Window
    {
        public KfDetailView(string roomUid)
        {
            InitializeComponent();
            DataContext = new KfDetailViewModel(this, roomUid);
        }

        /// <summary>
        /// 客房请求 (按请求码)
        /// </summary>
        public BN_Base.Common.HttpUtils http { get; } = new BN_Base.Common.HttpUtils();

        public void ShowMsgBox(string msg)
        {
            MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, "提示", MessageBoxButton.OK);
        }
    }
}
