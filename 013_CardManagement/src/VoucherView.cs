using System;
using System.Windows;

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
        }
        /// <summary>
        /// 关闭窗口前操作
        /// </summary>
        public void OnCloseAsTrue()
        {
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
