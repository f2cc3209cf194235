using System;

namespace BCA01.Comm
{
    /// <summary>
    /// 模式按钮的点击: 交给外部程序登记的点击事件
    /// </summary>
    public class ButtonArgs : EventArgs
    {
        /// <summary>
        /// 外部程序登记的点击事件
        /// </summary>
        public static event EventHandler<ButtonArgs> Click;

        public ButtonArgs(int mode)
        {
            this.Mode = mode;
        }

        public int Mode { get; }

        /// <summary>
        /// 是否有外部程序登记了点击事件
        /// </summary>
        public bool CheckEventArgs() => Click != null;

        public void Send(object sender) => Click?.Invoke(sender, this);
    }
}
