/*
 * Code-behind for a modal coupon window whose work is done by a CouponsViewModel built from the
 * request dictionary and payment method id. The window closes with a false dialog result on Escape
 * and passes every mouse-down to the shared PopupPanel instance. The cancel button removes the
 * window's delHandled triggers and calls the view model's ReTourn. The view model gets this
 * window, so it can call GetInputTextFocus or OnCloseWindow on it.
 */
using BEA01.ViewModels.Coupons;
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace BEA01.Views
{
    /// <summary>
    /// CouponsView.xaml 的交互逻辑
    /// </summary>
    public partial class CouponsView : Window
    {
        public Object payRes { get; set; }

        public CouponsView(Dictionary<string,object> req, string paymethodId)
        {
            InitializeComponent();
            DataContext = new CouponsViewModel(this, req, paymethodId);
            Keyboard.AddKeyDownHandler(this, OnKeyDown);
            Mouse.AddMouseDownHandler(this, Window_MouseDown);
            this.btn_cancel.AddHandler(System.Windows.Controls.Button.ClickEvent, new RoutedEventHandler(this.Window_CanRetrun));
        }

        #region 键盘、鼠标、退出窗口操作

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                OnCloseWindow();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            PopupPanel.GetInstance().OnMouseClick(e);
        }

        /// <summary>
        /// 点击取消解除退出限制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_CanRetrun(object sender, RoutedEventArgs e)
        {
            CouponsViewModel vm = this.DataContext as CouponsViewModel;

            foreach (var token in this.Triggers)
            {
                ConditionStoryboardAction conditionStoryboardAction = token.Actions[0] as ConditionStoryboardAction;

                // Only a trigger whose first action is a ConditionStoryboardAction with RelayType
                // delHandled is detached and has its actions and conditions cleared. ReTourn runs
                // once for each such trigger, so two matching triggers give two calls.
                if (conditionStoryboardAction != null && conditionStoryboardAction.RelayType == RelayType.delHandled)
                {
                    token.Detach();
                    token.Actions.Clear();
                    token.Conditions.Clear();
                    vm.ReTourn();
                }
            }
        }

        public void OnCloseWindow()
        {
            CPublic.delMouseMonitor();
            // Setting DialogResult to false makes ShowDialog return false to the caller. WPF
            // allows this only while the window is shown as a dialog.
            this.DialogResult = false;
            this.Close();
        }
        #endregion
        public void GetInputTextFocus()
        {
            this.InputText.Focus();
        }
    }
}
