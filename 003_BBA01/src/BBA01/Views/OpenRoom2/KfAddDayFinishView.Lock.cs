using System;
using System.Windows.Threading;

namespace BBA01.Views.OpenRoom2
{
    public partial class KfAddDayFinishView
    {
        /// <summary>
        /// 确认键短时锁定, 防止连按
        /// </summary>
        private void lockBtn()
        {
            btn_ok.IsEnabled = false;
            var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                btn_ok.IsEnabled = true;
            };
            timer.Start();
        }
    }
}
