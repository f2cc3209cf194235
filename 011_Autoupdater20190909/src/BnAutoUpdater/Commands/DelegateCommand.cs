/*
 * Wraps two delegates as a WPF ICommand, so a view can bind an action and a predicate to it; the
 * command counts as enabled only when a predicate is set and returns true.
 */
using System;
using System.Windows.Input;

namespace BnAutoUpdater.Commands
{
    public class DelegateCommand : ICommand
    {
        public event EventHandler CanExecuteChanged;
        public Action<object> ExecuteAction { get; set; }
        public Func<object, bool> CanExecuteFunc { get; set; }

        public bool CanExecute(object parameter)
        {
            if (CanExecuteFunc != null)
                return CanExecuteFunc(parameter);
            return false;
        }

        public void Execute(object parameter)
        {
            // When no action is assigned, executing does nothing.
            ExecuteAction?.Invoke(parameter);
        }
    }
}
