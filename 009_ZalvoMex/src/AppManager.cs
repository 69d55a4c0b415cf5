using System;
using System.Threading.Tasks;
using System.Windows;
using Akavache;
using AutoMapper;
using Formula.Core.Handlers;
using Formula.Domain;
using Formula.Events;
using Formula.Services.AA.Input.KeyboardFilters.Windows;
using Formula.Services.Log.Handlers;
using Formula.Services.Redis;
using Formula.Storage;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.Account;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Modules;
using ZalvoMex.Services.Odium;
using ZalvoMex.Services.Shell;
using ZalvoMex.Services.Web;
using ZalvoMex.Views;
using Splat;
using PurpleAgent = ZalvoMex.Services.Agent.PurpleAgent;
using Task = System.Threading.Tasks.Task;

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
        /// <summary>
        ///     CorePropertyHandlerService 프로퍼티 스값을 변경할 시 발생
        /// </summary>
        public event EventHandler CorePropertyHandlerServicePropertyChanged;
    }
}
