/*
 * Runs a scan-to-pay deposit charge once the window loads and shows the outcome. The window then
 * closes with DialogResult true on success, or false on a service error or on cancel. With the
 * callback constructor, every close invokes the callback with payRes, which stays null if the
 * charge threw.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using BN_Base.Comm;
using DRAROTRA.IServices;
using DRAROTRA.Models;
using BAA01Service = DRAROTRA.IServices.BAA01Service.BAA01Service;

namespace DRAROTRA.Views
{
    /// <summary>
    /// PayingView.xaml 的交互逻辑
    /// </summary>
    public partial class PayingView : Window
    {
        private object _req;
        /// <summary>
        /// 收款结果
        /// </summary>
        public dynamic payRes { get; set; }
        public PayingView(object req)
        {
            InitializeComponent();
            _req = req;
        }

        private Action<object> _callback;

        /// <summary>
        /// 收款, 关闭时以收款结果回调
        /// </summary>
        public PayingView(object req, Action<object> callback) : this(req)
        {
            _callback = callback;
            this.Closed += delegate { _callback?.Invoke(payRes); };
            // Charging starts from Loaded, so it runs only for windows built with this
            // constructor, and once per window.
            this.Loaded += delegate { Pay(); };
        }

        /// <summary>
        /// 以扫到的付款码收取卡的金额 (SaveHardOrderDeposit), 显示结果后关闭
        /// </summary>
        private void Pay()
        {
            // _req must be a Dictionary<string, object> holding cardNo, amount and payCode keys; a
            // wrong type or a missing key throws an exception that the BnException handler does
            // not catch.
            var req = (Dictionary<string, object>)_req;
            try
            {
                payRes = new BAA01Service().CreateDepositPay(req["cardNo"]?.ToString(), req["amount"]?.ToString(), new PayMethodModel { name = "扫码支付" }, req["payCode"]?.ToString());
                MessageBoxDlg.MessageBoxDlg.Show("支付成功");
                OnCloseAsTrue();
            }
            catch (BnException ex)
            {
                MessageBoxDlg.MessageBoxDlg.Show(ex.Message);
                OnCloseAsFalse();
            }
        }
        /// <summary>
        /// 关闭窗口前操作
        /// </summary>
        public void OnCloseAsTrue()
        {
            // Setting DialogResult requires the window to have been opened with ShowDialog.
            this.DialogResult = true;
            this.Close();
        }
        /// <summary>
        /// 关闭窗口前操作
        /// </summary>
        public void OnCloseAsFalse()
        {
            this.DialogResult = false;
            this.Close();
        }
  
        private void btn_cancel_Click(object sender, RoutedEventArgs e)
        {
            OnCloseAsFalse();
        }
    }
}
