using System;

namespace BCA01.Comm
{
    /// <summary>
    /// 程序的主窗口: 卖扣界面关闭后要继续的工作 (由程序挂上 WorkTask)
    /// </summary>
    public class MainWindow
    {
        public static MainWindow Instance { get; } = new MainWindow();

        public Action WorkTask { get; set; }

        public void doWorkTask()
        {
            this.WorkTask?.Invoke();
        }
    }
}
