/*
 * Exposes itself as CloseDialogCommand so bindings can call Execute, which runs MaterialDesign's
 * DialogHost close command on the UI dispatcher.
 */
using System.Windows;
using MaterialDesignThemes.Wpf;

namespace BCA01.Comm
{
    /// <summary>
    /// 所在的对话框: 向键盘焦点所在的 DialogHost 发出关闭命令 (在界面线程上)
    /// </summary>
    public class DialogHostCloser
    {
        public DialogHostCloser CloseDialogCommand => this;

        public void Execute(object parameter, IInputElement target)
        {
            // When no Application exists, nothing runs.
            Application.Current?.Dispatcher.Invoke(() => DialogHost.CloseDialogCommand.Execute(parameter, target));
        }
    }
}
