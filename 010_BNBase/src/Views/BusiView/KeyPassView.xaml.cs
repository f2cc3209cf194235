/*
 * Dialog window for entering a staff number and password or a card number, kept above other
 * windows and driven by a KeyPassViewModel. The view model receives the window itself. The cancel
 * button ends the dialog with false, and OnCloseAsTrue ends it with true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BN_Base.ViewModels;
using BN_Base.Net;
using LoggerHelper = BN_Utils.LogHelper;
using MWarningMessageBox = MessageBoxDlg.MessageBoxDlg;

namespace BN_Base.Views
{
    /// <summary>
    /// KeyPassView.xaml 的交互逻辑
    /// </summary>
    public partial class KeyPassView : Window
    {
        /// <summary>
        /// 员工号
        /// </summary>
        public string UserNo { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string Passwd { get; set; }

        /// <summary>
        /// 卡号
        /// </summary>
        public string Rfid { get; set; }

        public KeyPassView()
        {            
            // Any failure while building the window is logged and shown in a message box instead
            // of being thrown, so the caller still gets a window even if its content or view model
            // was not set up.
            try
            {
                InitializeComponent();
                this.Topmost = true;

                // Passing the window lets the view model reach its public members, such as UserNo,
                // Passwd, Rfid and OnCloseAsTrue.
                this.DataContext = new ViewModel.KeyPassViewModel(this);
                LoggerHelper.Info("CISRegisterController->const:"+NetUtil.ServerUrl+":"+ Utils.客戶端.GetIPAddress());

                this.Loaded += delegate
                {
                    // This assignment is deferred until the window raises Loaded.
                    keyBoardSnackeBar.PseudoParent = this;
                };
            }
            catch (Exception e)
            {
                LoggerHelper.Error(e);
                MWarningMessageBox.Show("小键盘窗体加载异常！");
            }
        }

        private void btn_cancel_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog, which then returns
            // false. It throws if the window was not shown as a dialog.
            this.DialogResult = false;
        }

        /// <summary>
        /// 这个函数会在界面上点击确定后调用
        /// </summary>
        public void OnCloseAsTrue()
        {
            this.DialogResult = true;
        }
    }
}
