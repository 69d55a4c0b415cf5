using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Input;
using Formula.Core.IoC;
using Formula.Services.Log.Handlers;
using Formula.Utilities;
using ReactiveUI;

namespace Formula.View.Core
{
    /// <summary>
    /// Base of the launcher's view models.
    /// </summary>
    public abstract class CALVENIXViewModelBase : ReactiveObject, IActivatableViewModel, IDisposable
    {
        private ILogHandler _logHandler;

        /// <summary>
        /// Activated and deactivated with the view that shows the view model.
        /// </summary>
        public ViewModelActivator Activator { get; } = new ViewModelActivator();

        /// <summary>
        /// Cancelled when the view model is deactivated or disposed; a new one follows a deactivation.
        /// </summary>
        protected CancellationTokenSource CancellationTokenContext { get; private set; } = new CancellationTokenSource();

        protected ILogHandler LogHandler => _logHandler ?? (_logHandler = IoC.Resolve<ILogHandler>());

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) => this.RaisePropertyChanged(propertyName);

        /// <summary>
        /// Called when the view of the view model is opened.
        /// </summary>
        public virtual void OnOpened()
        {
        }

        /// <summary>
        /// Called when the view of the view model is closed.
        /// </summary>
        public virtual void OnClosed()
        {
        }

        /// <summary>
        /// Cancels the work started under the current token and deactivates the view model.
        /// </summary>
        protected void Deactivate()
        {
            var cancellation = CancellationTokenContext;
            CancellationTokenContext = new CancellationTokenSource();
            cancellation.Cancel();
            cancellation.Dispose();
            Activator.Deactivate(true);
        }

        /// <summary>
        /// Runs the command on subscription when it can execute; otherwise logs the caller that
        /// asked for it.
        /// </summary>
        protected IObservable<Unit> Execute(ICommand command, CallerInfo callerInfo) =>
            Observable.Defer(() =>
            {
                if (command.CanExecute(null))
                {
                    command.Execute(null);
                }
                else
                {
                    LogHandler.Debug($"{callerInfo.CallerName}: the command can't execute now.");
                }

                return Observable.Return(Unit.Default);
            });

        public void Dispose()
        {
            DisposeManagedResource();
            GC.SuppressFinalize(this);
        }

        protected virtual void DisposeManagedResource()
        {
            CancellationTokenContext.Cancel();
            CancellationTokenContext.Dispose();
            Activator.Dispose();
        }
    }
}
