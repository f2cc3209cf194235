/*
 * Opens a member-change dialog for a card ID, with extra data passed as a dictionary to
 * MemberChangeViewModel. The constructor registers that view model as the delegate of the static
 * MemberCardOriginExcute and then runs Excute. Dispose is tied to the window's Closed event, so
 * the setup is released on any close path. Enter on the check button and a click on a tagged close
 * button both end the dialog with true. OnCloseWindow closes after a one-second wait.
 */
using BN_Utils.Utils.MemberCard;
using MemberCtrl.Bll;
using MemberCtrl.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MemberCtrl.Views
{
    /// <summary>
    /// MemberChangeView.xaml 的交互逻辑
    /// </summary>
    public partial class MemberChangeView : Window
    {

        /// <summary>
        /// 构造函数
        /// </summary>
        public MemberChangeView(string cardId, Dictionary<string, object> pData)
        {
            InitializeComponent();
            var viewModel = new MemberChangeViewModel(this, cardId, pData);
            this.DataContext = viewModel;
            // The delegate is set before Excute, so Excute runs with this window's view model
            // already registered.
            MemberCardOriginExcute.SetMemberCardExecuteDelegate(viewModel);
            MemberCardOriginExcute.Excute();
            // Closed is raised however the window closes, including the delayed close in
            // OnCloseWindow, so Dispose is reached on every path.
            this.Closed += (s, e) => MemberCardOriginExcute.Dispose();
        }
        /// <summary>
        /// 快捷建按下
        /// </summary>
        private void btnChangeMemberCheck_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (RegularEnum.KeyRegular(e, RegularEnum.ENTER))
            {
                // This returns the same true result as the tagged close button, so a caller cannot
                // tell the two apart from DialogResult alone.
                this.DialogResult = true;
                this.Close();
            }
        }
        /// <summary>
        /// 关闭窗口
        /// </summary>
        public void OnCloseWindow()
        {
            var searchTask = Task.Factory.StartNew(() => {Thread.Sleep(TimeSpan.FromSeconds(1));});
            searchTask.ContinueWith((p) =>
            {
                this.Close();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        /// <summary>
        /// 退出或返回
        /// </summary>
        private void btn_close_Click(object sender, RoutedEventArgs e)
        {
            if ((e.OriginalSource as Button).Tag != null)
            {
                this.DialogResult = true;
                this.Close();
            }
        }
    }
}
