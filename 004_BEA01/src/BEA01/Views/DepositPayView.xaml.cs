/*
 * Code-behind for a modal deposit payment window. The constructor builds a DepositPayViewModel
 * from the id and room uid lists and keeps the id list in DepositList. Escape closes the window
 * with a false dialog result, and mouse-downs go to the shared PopupPanel. The cancel button
 * refunds the first deposit id, then removes the window's delHandled triggers and calls the view
 * model's ReTourn.
 */
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using BEA01.ViewModels.DepositPay;
using BN_Utils;
using BN_Utils.Common;

namespace BEA01.Views
{
    /// <summary>
    /// DepositPayView.xaml 的交互逻辑
    /// </summary>
    public partial class DepositPayView : Window
    {
        public List<string> DepositList { get; set; }

        public DepositPayView(List<string> idList,List<string> roomUidList)
        {
            InitializeComponent();
            DataContext = new DepositPayViewModel(this, idList, roomUidList);
            Keyboard.AddKeyDownHandler(this, OnKeyDown);
            Mouse.AddMouseDownHandler(this, Window_MouseDown);
            btn_cancel.AddHandler(System.Windows.Controls.Button.ClickEvent, new RoutedEventHandler(BtnCancel));
            // DepositList refers to the same list instance the caller passed, not a copy, so
            // BtnCancel sees any later changes made to idList.
            DepositList = idList;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                OnCloseWindow();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            PopupPanel.GetInstance().OnMouseClick(e);
        }
        //取消
        private void BtnCancel(object sender, RoutedEventArgs e)
        {
            try
            {
                CPublic.delMouseMonitor();
                // Only DepositList[0] is refunded. If the list is empty this line throws, and that
                // exception, like any failure from Refund, is logged by the catch.
                // Window_CanReturn is then skipped, so the triggers stay in place.
                PrintDeposit.Refund(DepositList[0]);
                Window_CanReturn(sender, null);
            }
            catch (Exception ex)
            {
                LogHelper.WriteEx(ex);
            }
        }

        public void OnCloseWindow()
        {
            CPublic.delMouseMonitor();
            this.DialogResult = false;
            this.Close();
        }
        /// <summary>
        /// 点击定金退款解除退出限制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_CanReturn(object sender, RoutedEventArgs e)
        {

            DepositPayViewModel vm = this.DataContext as DepositPayViewModel;

            foreach (var token in this.Triggers)
            {
                ConditionStoryboardAction conditionStoryboardAction = token.Actions[0] as ConditionStoryboardAction;

                // This is the same trigger scan as in the coupon views: each matching trigger is
                // detached and emptied, and ReTourn is called once per match.
                if (conditionStoryboardAction != null && conditionStoryboardAction.RelayType == RelayType.delHandled)
                {
                    token.Detach();
                    token.Actions.Clear();
                    token.Conditions.Clear();
                    vm.ReTourn();
                }
            }
        }
    }
}
