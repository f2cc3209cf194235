using System;

namespace BCA01.Comm
{
    /// <summary>
    /// 模式按钮的点击: 要切换到的模式 (1 认刷, 3 手动输入)
    /// </summary>
    public class ButtonArgs : EventArgs
    {
        public ButtonArgs(int mode)
        {
            this.Mode = mode;
        }

        public int Mode { get; }
    }
}
