using System;
using Formula.Data.Modules;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models.Logis.Params;
using ZalvoMex.Events;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services.SelfUpdate;

namespace ZalvoMex.Services.Modules
{
    /// <summary>
    /// Coordinates updating and running every module and follows the self-update status.
    /// </summary>
    public class ModuleService : IDisposable, IModuleService
    {
        /// <summary>
        /// Modules handled when no target list is given. This array is public and can be changed.
        /// </summary>
        public static ModulePods[] AllModulePods = new[]
        {
            ModulePods.PurpleZone,
            ModulePods.PurpleBox,
            ModulePods.PurpleOn,
            ModulePods.CALVENIX,
            ModulePods.PurpleMobile,
            ModulePods.PurpleAdb,
            ModulePods.PurpleNote
        };

        /// <summary>
        /// Longest wait for a module update to finish: 60 seconds.
        /// </summary>
        private static readonly TimeSpan ModuleUpdateWaitTimeout = TimeSpan.FromSeconds(60);

        private readonly ILogHandler _logHandler;
        private readonly IModuleChecker _moduleChecker;
        private readonly IModuleController _moduleController;
        private readonly IModuleServiceContextManager _moduleServiceContextManager;
        private readonly IModuleStateHandler _moduleStateHandler;
        private readonly SelfUpdateContext _selfUpdateContext;
        private readonly UpdateErrorHandlerFactory _updateErrorHandlerFactory;

        /// <summary>
        /// Set on the first Dispose so later calls do nothing.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Subscription to self-update status, released in Dispose.
        /// </summary>
        private System.IDisposable _selfUpdateStatusDisposable;
    }
}
