/*
 * A price-entry window that passes a confirmed price out through SingleCallBack and shows error
 * text in its snackbar queue.
 */
using System;
using System.Windows;

namespace BCA01.Views
{
    /// <summary>
    /// 改价: 输入新单价
    /// </summary>
    public partial class ChangePriceView : Window
    {
        /// <summary>
        /// 确定的新单价
        /// </summary>
        public event Action<object> SingleCallBack;

        /// <summary>
        /// 改价画面关闭 (交回授权)
        /// </summary>
        public event Action RequestCallBack;

        public ChangePriceView()
        {
            this.InitializeComponent();
            // Hooked to Closed, so RequestCallBack fires on every close path, including cancel and
            // the title-bar close, not only after a confirmed price.
            this.Closed += (s, e) => this.RequestCallBack?.Invoke();
        }

        public void OnSingleCallBack(object price) => this.SingleCallBack?.Invoke(price);

        public void ShowErrMsg(string msg) => this.priceSnackbar.MessageQueue.Enqueue(msg);
    }
}
