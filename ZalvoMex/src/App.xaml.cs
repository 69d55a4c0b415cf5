using Formula.Storage;
using ZalvoMex.Views.Bases;
using System;
using System.Net;
using System.Net.Http.Headers;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using System.Windows;
using Formula.Domain;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using ZalvoMex.Core;
using ZalvoMex.Core.Enums;
using ZalvoMex.Infrastructure;
using ZalvoMex.Infrastructure.IPC;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.ViewModels;
using ZalvoMex.Views;
using Splat;

namespace ZalvoMex
{
    /// <inheritdoc cref="App"/>
    /// <summary>
    ///     App.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class App : IDisposable
    {
        /// <summary>
        /// Raises the per-client connection limit from the default of 2, noted beside it, to 20.
        /// </summary>
        private const int DefaultMaxConnectionsPerClient = 20; // default=2
        /// <summary>
        /// Startup waits up to 5000 ms, that is 5 seconds, for an earlier instance.
        /// </summary>
        private const int WaitForPreviousInstanceTimeoutMilliseconds = 5000;

        private bool _isDisposed;
        private ILogHandler _mLogHandler;

        /// <summary>
        /// Starts the program: error handlers, command line, connection limit, services, the single
        /// instance, then the shell window in its splash phase.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            PurpleLogConfigurator.Configure(AppDomain.CurrentDomain.BaseDirectory);
            _mLogHandler = new PurpleLogHandler("Purple");
            var unhandledExceptionHandler = new UnhandledExceptionHandler(_mLogHandler);
            DispatcherUnhandledException += (sender, args) => unhandledExceptionHandler.Handle(args.Exception);
            AppDomain.CurrentDomain.UnhandledException += (sender, args) => unhandledExceptionHandler.Handle(args.ExceptionObject as Exception);
            TaskScheduler.UnobservedTaskException += (sender, args) => unhandledExceptionHandler.Handle(args.Exception);

            var executingOptions = new AppCommandLine().Parse(e.Args);
            ServicePointManager.DefaultConnectionLimit = DefaultMaxConnectionsPerClient;
            AppBootstrapper.RegisterServices(_mLogHandler, executingOptions);
            // The browser services, apart from the services the tests build.
            AppBootstrapper.RegisterBrowserServices(_mLogHandler);
            AppBootstrapper.RegisterViews();
            AppBootstrapper.RegisterShellServices(_mLogHandler);

            // The pipe is the single instance: a later start hands its arguments to the one that
            // holds it, and ends, unless more launchers are allowed.
            var ipcService = Locator.Current.GetService<IIpcService>();
            ipcService.StartIpcServer();
            if (!ipcService.IsStarted && !executingOptions.AllowMultiLauncher)
            {
                // The overlay agent learns from the shared memory that the launcher already runs.
                Locator.Current.GetService<Services.PurpleOn.IPurpleOnService>().WriteAlready();
                var activate = new IpcCommand(IpcCommandType.Activate, string.Join(" ", e.Args), executingOptions.PushCommand);
                _mLogHandler.Debug($"Earlier instance activated: {IpcServer.Send(null, activate, WaitForPreviousInstanceTimeoutMilliseconds)}");
                Shutdown();
                return;
            }

            // The shell: one window whose phases follow from the splash's sign-in.
            var shellViewModel = Locator.Current.GetService<IntegratedShellViewModel>();
            var shellWindow = new IntegratedShellWindow(shellViewModel);
            MainWindow = shellWindow;
            shellWindow.Show();
            Locator.Current.GetService<Handlers.AppActivationHandler>().Initialize();
            _ = shellViewModel.EnterPhaseAsync(AppShellPhase.Splash);
        }

        #region Properties

        /// <inheritdoc />
        public void Dispose()
        {
            // The splash is torn down before the disposed flag is checked, so it runs on every
            // Dispose call and not just the first.
            Views.SplashPlaceholder.DestorySplash();
            if (!_isDisposed)
                _isDisposed = true;
        }

        #endregion
    }
}
