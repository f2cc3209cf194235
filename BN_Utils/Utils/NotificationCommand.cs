/*
 * Serves as the command behind a notification's buttons: it runs the Action passed as the command
 * parameter. Whether it can execute is fixed at construction.
 */
using System;
using System.Windows.Input;

namespace BN_Utils.Utils
{
    /// <summary>
    /// 提示条按钮的命令: 执行 CommandParameter 中的 Action
    /// </summary>
    public class NotificationCommand : ICommand
    {
        private readonly bool canExecute;

        public event EventHandler CanExecuteChanged;

        public NotificationCommand(bool canExecute)
        {
            this.canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return this.canExecute;
        }

        public void Execute(object parameter)
        {
            (parameter as Action)?.Invoke();
        }
    }
}
