/*
 * Adds a constructor that hands the typed number to a callback when the keyboard window closes
 * with a true result. The file also defines the submit command bound in the window's XAML.
 */
using System;
using BN_Base.Commands;

namespace BN_Base.Views
{
    public partial class KeyboardView
    {
        /// <summary>
        /// 输入后确定时把输入交给 onInput
        /// </summary>
        public KeyboardView(Action<string> onInput) : this()
        {
            // The check runs on Closed, so cancelling or closing the window any other way leaves
            // DialogResult not true and skips onInput.
            this.Closed += delegate
            {
                if (this.DialogResult == true)
                {
                    onInput(this.InputNo);
                }
            };
        }

        /// <summary>
        /// 手牌号键盘 (DataContext 为本窗口) 的确定
        /// </summary>
        public DelegateCommand OnClickSubmitCommand => new DelegateCommand(d => this.OnCloseAsTrue());
    }
}
