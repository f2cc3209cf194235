/*
 * Code-behind for a modal electronic coupon window. It keeps the coupon window's Escape,
 * PopupPanel and cancel-button handling and also listens to a barcode scanner keyboard hook. The
 * constructor creates the BarScannerHook and subscribes to OnScaned, but the hook is installed
 * only when GetInputTextFocus is called and is uninstalled in OnCloseWindow. Each completed scan
 * calls the view model's finishScan. The optional payList goes straight to the ECouponsViewModel.
 */
using BEA01.ViewModels.ECoupons;
using BN_Utils.Utils;
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace BEA01.Views
{
    /// <summary>
    /// ECouponsView.xaml 的交互逻辑
    /// </summary>
    public partial class ECouponsView : Window
    {
        private BarScannerHook scanner { get; set; }

        public string payCode { get; set; }
        public Object payRes { get; set; }

        public ECouponsView(Dictionary<string,object> req, string paymethodId,Object payList = null)
        {
            InitializeComponent();
            DataContext = new ECouponsViewModel(this, req, paymethodId, payList);
            Keyboard.AddKeyDownHandler(this, OnKeyDown);
            Mouse.AddMouseDownHandler(this, Window_MouseDown);
            this.btn_cancel.AddHandler(System.Windows.Controls.Button.ClickEvent, new RoutedEventHandler(this.Window_CanRetrun));

            scanner = new BarScannerHook();
            scanner.OnScaned += BarScanner_onScanFinished;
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
            ECouponsViewModel vm = this.DataContext as ECouponsViewModel;

            foreach (var token in this.Triggers)
            {
                ConditionStoryboardAction conditionStoryboardAction = token.Actions[0] as ConditionStoryboardAction;

                // A trigger counts only if its first action is a ConditionStoryboardAction with
                // RelayType delHandled. It is then detached and its actions and conditions are
                // cleared, and ReTourn runs once for each such trigger.
                if (conditionStoryboardAction != null &&  conditionStoryboardAction.RelayType == RelayType.delHandled)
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
            this.DialogResult = false;
            // Uninstalling here pairs with the InstallHook call in GetInputTextFocus and happens
            // before the window closes.
            if(scanner != null)
            {
                scanner.UninstallHook();
            }
            this.Close();
        }
        #endregion
        /// <summary>
        ///  扫码回调
        /// </summary>
        /// <param name="scanCode"></param>
        private void BarScanner_onScanFinished(BarScannerHook.ScanerCodes scanCode)
        {
            //优惠券扫码处理
            (DataContext as ECouponsViewModel).finishScan();
        }

        public void GetInputTextFocus()
        {
            //声明键盘钩子
            scanner.InstallHook();
            // Focus moves to InputText after the hook is installed. Each call to this method calls
            // InstallHook again.
            this.InputText.Focus();
        }
    }
}
