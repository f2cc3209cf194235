/*
 * Wraps a task-returning delegate so callers can await Execute. The parameter is passed straight
 * through, and the class has no CanExecute.
 */
using System;
using System.Threading.Tasks;

namespace DRAROTRA.Commands
{
    /// <summary>
    /// 可等待的命令
    /// </summary>
    public class AsyncCommand
    {
        private readonly Func<object, Task> execute;

        public AsyncCommand(Func<object, Task> execute)
        {
            this.execute = execute;
        }

        public Task Execute(object parameter)
        {
            return this.execute(parameter);
        }
    }
}
