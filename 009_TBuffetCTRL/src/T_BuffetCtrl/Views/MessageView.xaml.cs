using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace T_BuffetCtrl.Views
{
    /// <summary>
    /// 就餐卡消息: 点确定或 3 秒后关闭
    /// </summary>
    public partial class MessageView : UserControl
    {
        private readonly DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(3) };

        public event Action<bool> ConfirmSelectClick;

        public MessageView()
        {
            InitializeComponent();
            // A Tick is handled like pressing OK, so the message closes itself after 3 seconds.
            this.timer.Tick += delegate { this.OnConfirm(this, null); };
            this.timer.Start();
        }

        public void StopTimer()
        {
            this.timer.Stop();
        }

        private void OnConfirm(object sender, RoutedEventArgs e)
        {
            // Stopping first keeps a later Tick from raising ConfirmSelectClick a second time.
            this.StopTimer();
            ConfirmSelectClick?.Invoke(true);
        }
    }
}
