using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reactive.Disposables;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Formula.Core.IoC;
using Formula.Services.Log.Handlers;
using Formula.Utilities;

namespace Formula.View.Core
{
    /// <summary>
    /// A command over a delegate. Its work gets a token that is cancelled when the command is
    /// disposed; a failure is logged under the caller's name.
    /// </summary>
    public class DelegateCommand : ICommand, IDisposable
    {
        private readonly Func<object, CancellationToken, Task> _executeAsync;
        private readonly Func<bool> _canExecute;
        private readonly CallerInfo _callerInfo;
        private readonly CancellationTokenSource _cancellation = new CancellationTokenSource();
        private readonly CompositeDisposable _subscriptions = new CompositeDisposable();

        public DelegateCommand(Action executeAction, Func<bool> canExecute = null)
            : this((p, ct) => { executeAction(); return Task.CompletedTask; }, canExecute, null)
        {
        }

        public DelegateCommand(Func<Task> executeAsync, Func<bool> canExecute = null)
            : this((p, ct) => executeAsync(), canExecute, null)
        {
        }

        internal DelegateCommand(Func<object, CancellationToken, Task> executeAsync, Func<bool> canExecute, CallerInfo callerInfo)
        {
            _executeAsync = executeAsync;
            _canExecute = canExecute;
            _callerInfo = callerInfo;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// A command of the action, added to disposeList when one is given.
        /// </summary>
        public static DelegateCommand Create(ICollection<IDisposable> disposeList, Action executeAction)
        {
            var command = new DelegateCommand(executeAction);
            disposeList?.Add(command);
            return command;
        }

        public bool CanExecute(object parameter) => _canExecute?.Invoke() ?? true;

        public async void Execute(object parameter)
        {
            try
            {
                await _executeAsync(parameter, _cancellation.Token);
            }
            catch (OperationCanceledException) when (_cancellation.IsCancellationRequested)
            {
            }
            catch (Exception e)
            {
                IoC.Resolve<ILogHandler>()?.WriteError($"{_callerInfo?.CallerName ?? nameof(DelegateCommand)}: {e}");
            }
        }

        /// <summary>
        /// Raises CanExecuteChanged when the owner changes a property that the expression reads.
        /// </summary>
        public DelegateCommand ObservesProperty<T>(INotifyPropertyChanged owner, Expression<Func<T>> propertyExpression)
        {
            var names = new HashSet<string>();
            new MemberNameCollector(names).Visit(propertyExpression);
            PropertyChangedEventHandler handler = (s, e) =>
            {
                if (string.IsNullOrEmpty(e.PropertyName) || names.Contains(e.PropertyName))
                {
                    RaiseCanExecuteChanged();
                }
            };
            owner.PropertyChanged += handler;
            _subscriptions.Add(Disposable.Create(() => owner.PropertyChanged -= handler));
            return this;
        }

        internal void RaiseCanExecuteChangedOn<T>(IObservable<T> trigger) =>
            _subscriptions.Add(trigger.Subscribe(_ => RaiseCanExecuteChanged()));

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        public void Dispose()
        {
            _cancellation.Cancel();
            _subscriptions.Dispose();
        }

        private sealed class MemberNameCollector : ExpressionVisitor
        {
            private readonly HashSet<string> _names;

            public MemberNameCollector(HashSet<string> names) => _names = names;

            protected override Expression VisitMember(MemberExpression node)
            {
                _names.Add(node.Member.Name);
                return base.VisitMember(node);
            }
        }
    }
}
