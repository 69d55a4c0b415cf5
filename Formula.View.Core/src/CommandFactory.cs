using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Formula.Utilities;

namespace Formula.View.Core
{
    /// <summary>
    /// Makes the view models' commands.
    /// </summary>
    public static class CommandFactory
    {
        public static ICommand Create(Action executeAction) => new DelegateCommand(executeAction);

        /// <summary>
        /// A command whose action takes the command parameter.
        /// </summary>
        public static ICommand Create(Action<object> executeAction) =>
            new DelegateCommand((p, ct) => { executeAction(p); return Task.CompletedTask; }, null, null);

        public static ICommand Create(Func<CancellationToken, Task> executeAsync) =>
            new DelegateCommand((p, ct) => executeAsync(ct), null, null);

        /// <summary>
        /// A command whose work takes the command parameter as a T.
        /// </summary>
        public static ICommand Create<T>(Func<T, CancellationToken, Task> executeAsync) =>
            new DelegateCommand((p, ct) => executeAsync((T)p, ct), null, null);

        public static ICommand Create(Action<CancellationToken> executeAction, Func<bool> canExecute, CallerInfo callerInfo) =>
            new DelegateCommand((p, ct) => { executeAction(ct); return Task.CompletedTask; }, canExecute, callerInfo);

        /// <summary>
        /// A command that tells its binders to ask CanExecute again on each value of canExecuteChanged.
        /// </summary>
        public static ICommand Create<T>(Action executeAction, IObservable<T> canExecuteChanged, CallerInfo callerInfo)
        {
            var command = new DelegateCommand((p, ct) => { executeAction(); return Task.CompletedTask; }, null, callerInfo);
            command.RaiseCanExecuteChangedOn(canExecuteChanged);
            return command;
        }

        /// <summary>
        /// A command that runs its action, then its asynchronous work.
        /// </summary>
        public static ICommand Create(Action executeAction, Func<CancellationToken, Task> executeAsync) =>
            Create(async ct => { executeAction(); await executeAsync(ct); });
    }
}
