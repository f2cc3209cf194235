/*
 * Checks the desk number typed into DeskNoView: blank input runs the caller's callback and leaves
 * the dialog open, while any other input closes the dialog with DialogResult true.
 */
using System;
using BCA01.Views;
using BN_Base.ViewModels;

namespace BCA01.ViewModels
{
    /// <summary>
    /// 桌号输入
    /// </summary>
    public class DeskNoViewModel : BaseViewModel
    {
        private DeskNoView view;

        public DeskNoViewModel(DeskNoView view)
        {
            this.view = view;
        }

        /// <summary>
        /// 桌号为空时执行 callback, 否则确定并关闭
        /// </summary>
        public void OnValidDeskNo(Action callback)
        {
            if (string.IsNullOrWhiteSpace(this.view.DeskNo))
            {
                callback();
                return;
            }
            // Setting DialogResult closes the window only if it was opened with ShowDialog;
            // otherwise WPF throws.
            this.view.DialogResult = true;
        }
    }
}
