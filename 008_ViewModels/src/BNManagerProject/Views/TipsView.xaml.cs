/*
 * Notice window that shows a NoticeModel with the chosen icon. When seconds is positive, a timer
 * closes it once that time has passed. The close button closes it at any time.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using BNManagerProject.Models;
using MaterialDesignThemes.Wpf;

namespace BNManagerProject.Views
{
    /// <summary>
    /// 提示的显示方式
    /// </summary>
    public enum TipsTypes
    {
        P2O3
    }

    /// <summary>
    /// 通知提示 (图标, 标题, 内容); seconds 大于 0 时到时自动关闭
    /// </summary>
    public partial class TipsView : Window
    {
        public TipsView(NoticeModel model, TipsTypes tipsType, PackIconKind kind, int seconds)
        {
            InitializeComponent();
            this.DataContext = model;
            this.icon.Kind = kind;
            if (seconds > 0)
            {
                // A DispatcherTimer ticks on the UI thread, so calling Close there is allowed.
                // Stopping it in Tick makes it fire once. Zero or negative seconds leave the
                // window open until the user closes it.
                var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(seconds) };
                timer.Tick += (s, e) => { timer.Stop(); this.Close(); };
                timer.Start();
            }
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
