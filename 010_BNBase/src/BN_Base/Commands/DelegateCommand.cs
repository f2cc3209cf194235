/*
 * Implements WPF's ICommand around a pair of delegates. Execute runs ExecuteAction, and CanExecute
 * combines the IsActive switch with CanExecuteFunc. The constructor overloads only reorder
 * arguments, wrap a parameterless action, or wrap the action so it runs on a given dispatcher's
 * thread. Setting IsActive or calling RaiseCanExecuteChanged raises CanExecuteChanged, so bound
 * controls query CanExecute again.
 */
using System;
using System.Windows.Input;
using System.Windows.Threading;

namespace BN_Base.Commands
{
    /// <summary>
    /// 命令
    /// </summary>
    public class DelegateCommand : ICommand
    {
        /// <summary>
        /// Keeps the handlers added through CanExecuteChanged so RaiseCanExecuteChanged can notify
        /// them directly; CommandManager raises only when it suggests a requery.
        /// </summary>
        private EventHandler canExecuteChanged;

        /// <summary>
        /// 界面输入变化时 (CommandManager) 也重新询问 CanExecute
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                canExecuteChanged += value;
                // Each handler also goes to CommandManager.RequerySuggested, which WPF raises on
                // input and focus changes; remove must undo both subscriptions.
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                canExecuteChanged -= value;
                CommandManager.RequerySuggested -= value;
            }
        }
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

        /// <summary>
        /// 在 dispatcher 的线程上执行
        /// </summary>
        public DelegateCommand(Func<object, bool> canExecuteFunc, Dispatcher dispatcher, Action<object> executeAction)
            : this(o => Invoke(dispatcher, executeAction, o), canExecuteFunc)
        {
        }

        public DelegateCommand(Func<object, bool> canExecuteFunc, Action<object> executeAction, Dispatcher dispatcher)
            : this(canExecuteFunc, dispatcher, executeAction)
        {
        }

        public DelegateCommand(Action executeAction)
            : this(o => executeAction())
        {
        }

        /// <summary>
        /// 命令是否可用 (为 false 时不能执行)
        /// </summary>
        public bool IsActive
        {
            get => isActive;
            set { isActive = value; RaiseCanExecuteChanged(); }
        }

        private bool isActive = true;

        /// <summary>
        /// 可用 (同 IsActive)
        /// </summary>
        public bool IsEnabled { get => IsActive; set => IsActive = value; }

        public bool IsEnable { get => IsActive; set => IsActive = value; }

        /// <summary>
        /// name: 命令名 (日志用); 执行体由 OnDo 给出
        /// </summary>
        public DelegateCommand(Func<object, bool> canExecuteFunc, string name)
            : this(null, canExecuteFunc)
        {
        }

        /// <summary>
        /// Returns this so the action can be chained onto the constructor that takes a name.
        /// </summary>
        public DelegateCommand OnDo(Action<object> executeAction)
        {
            this.ExecuteAction = executeAction;
            return this;
        }

        public bool CanExecute(object parameter)
        {
            // A null CanExecuteFunc means the command can always run while active; an inactive
            // command can never run, whatever the function returns.
            return isActive && (CanExecuteFunc == null || CanExecuteFunc(parameter));
        }

        public void Execute(object parameter)
        {
            // Does nothing when no action is set, as after the name-taking constructor until OnDo
            // is called.
            ExecuteAction?.Invoke(parameter);
        }

        private static void Invoke(Dispatcher dispatcher, Action<object> executeAction, object parameter)
        {
            // A null dispatcher, or a caller already on its thread, runs the action inline;
            // otherwise Invoke blocks until the dispatcher thread has run it.
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                executeAction(parameter);
            }
            else
            {
                dispatcher.Invoke(() => executeAction(parameter));
            }
        }

        public void RaiseCanExecuteChanged()
        {
            canExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
