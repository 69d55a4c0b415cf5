using System.Threading.Tasks;
using System.Windows;
using AutoMapper;
using Formula.Core.Handlers;
using Formula.Domain;
using Formula.Infrastructure.ApplicationInsights;
using Formula.Storage;
using ZalvoMex.Models;
using ZalvoMex.Services.Agent;
using ZalvoMex.Views;
using Task = System.Threading.Tasks.Task;
using System;
using Formula.Services.Log.Handlers;
using ZalvoMex.Services;
using ZalvoMex.Services.Modules;
using Splat;
using System.Threading;
using System.Linq;

namespace ZalvoMex
{
    /// <summary>
    ///     드랍트 앱 관리자
    /// </summary>
    public class AppManager
    {
        /// <summary>
        /// Static, so every AppManager instance shares one exit state.
        /// </summary>
        private static int _isExiting;
        /// <summary>
        /// Each service is resolved from the Splat locator on first access of Value, not at
        /// construction. A registration made after this manager is built is still found. If a
        /// service is still unregistered at first access, the Lazy caches null and does not try
        /// again.
        /// </summary>
        private readonly Lazy<IIpcService> _ipcService = new Lazy<IIpcService>(() => Locator.Current.GetService<IIpcService>());
        private readonly Lazy<IModuleService> _moduleService = new Lazy<IModuleService>(() => Locator.Current.GetService<IModuleService>());
        private readonly Lazy<INotificationService> _notificationService = new Lazy<INotificationService>(() => Locator.Current.GetService<INotificationService>());
        private readonly Lazy<IRestartSignInInfoService> _restartSignInInfoService = new Lazy<IRestartSignInInfoService>(() => Locator.Current.GetService<IRestartSignInInfoService>());
        private readonly Lazy<Services.Agent.IPurpleZoneAgentService> _purpleZoneAgentService = new Lazy<Services.Agent.IPurpleZoneAgentService>(() => Locator.Current.GetService<Services.Agent.IPurpleZoneAgentService>());
        private readonly Lazy<ILogHandler> _logHandler = new Lazy<ILogHandler>(() => Locator.Current.GetService<ILogHandler>());
        private readonly Lazy<IAppInsights> _appInsights = new Lazy<IAppInsights>(() => Locator.Current.GetService<IAppInsights>());

        /// <summary>
        ///     CorePropertyHandlerService 프로퍼티 스값을 변경할 시 발생
        /// </summary>
        public event EventHandler CorePropertyHandlerServicePropertyChanged;

        /// <summary>
        /// The program's manager, made on first use; AppBootstrapper registers it.
        /// </summary>
        public static AppManager Default { get; } = new AppManager();

        /// <summary>
        /// Whether the program's exit has begun.
        /// </summary>
        public static bool IsExiting => _isExiting != 0;

        // The quit path's exit of the modules and the agent.
        /// <summary>
        /// Exits the modules, then the local agent that runs them, and sends the page views still
        /// buffered, once, however many times the quit is asked for.
        /// </summary>
        public async Task ExitAsync()
        {
            if (Interlocked.Exchange(ref _isExiting, 1) != 0)
                return;

            _logHandler.Value.Debug("[AppManager] exit");
            try
            {
                await Task.WhenAll(ModuleService.AllModulePods.Select(_moduleService.Value.ExitAsync));
                await _purpleZoneAgentService.Value.ExitAgentAsync();
            }
            finally
            {
                (_appInsights.Value as IDisposable)?.Dispose();
            }
        }

        // The screen lock's restart and exit.
        /// <summary>
        /// Starts the program again, signed in as now (--restart-sign-in): the sign-in is kept and
        /// the pipe let go for the new start, then this one ends.
        /// </summary>
        public async Task RestartAsync()
        {
            await _restartSignInInfoService.Value.SaveAsync();
            _ipcService.Value.StopIpcServer();
            System.Diagnostics.Process.Start(System.Reflection.Assembly.GetEntryAssembly().Location, Infrastructure.ExecutingOptionNames.RestartSignIn);
            await ShutdownAsync();
        }

        /// <summary>
        /// Ends the program after the agent, on the window's thread (the view side's, RegisterViews).
        /// </summary>
        public async Task ShutdownAsync()
        {
            await ExitAsync();
            Locator.Current.GetService<Action<Action>>()?.Invoke(() => Application.Current.Shutdown());
        }
    }
}
