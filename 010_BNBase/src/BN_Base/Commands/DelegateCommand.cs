using System;
using System.Windows.Input;

namespace BN_Base.Commands
{
    /// <summary>
    /// 命令
    /// </summary>
    public class DelegateCommand : ICommand
    {
        public event EventHandler CanExecuteChanged;
        public Action<object> ExecuteAction { get; set; }
        public Func<object, bool> CanExecuteFunc { get; set; }

        public DelegateCommand()
        {
        }

        public DelegateCommand(Action<object> executeAction, Func<object, bool> canExecuteFunc = null)
        {
            this.ExecuteAction = executeAction;
            this.CanExecuteFunc = canExecuteFunc;
        }

        public DelegateCommand(Func<object, bool> canExecuteFunc, Action<object> executeAction)
            : this(executeAction, canExecuteFunc)
        {
        }

        public DelegateCommand(Action executeAction)
            : this(o => executeAction())
        {
        }

        public bool CanExecute(object parameter)
        {
            return CanExecuteFunc == null || CanExecuteFunc(parameter);
        }

        public void Execute(object parameter)
        {
            ExecuteAction?.Invoke(parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
