/*
 * Answers module questions by combining the launcher's module contexts with the module processors.
 * An update counts as running when the context already says so, without asking further, or else
 * when the module's updater reports one. A module without an updater counts as not updating.
 * Whether module updates are skipped comes from the user's role, and it is logged when true.
 */
using Formula.Data.Modules;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using System.Threading.Tasks;
using ZalvoMex.Models;

namespace ZalvoMex.Services.Modules
{
    public class ModuleChecker : IModuleChecker
    {
        private readonly ILogHandler _logHandler;
        private readonly IModuleProcessorManager _moduleProcessorManager;
        private readonly IModuleServiceContextManager _moduleServiceContextManager;
        private readonly IRoleOptionProvider _roleOptionProvider;

        public ModuleChecker(ILogHandler logHandler, IModuleProcessorManager moduleProcessorManager, IModuleServiceContextManager moduleServiceContextManager,
                             IRoleOptionProvider roleOptionProvider)
        {
            _logHandler = logHandler;
            _moduleProcessorManager = moduleProcessorManager;
            _moduleServiceContextManager = moduleServiceContextManager;
            _roleOptionProvider = roleOptionProvider;
        }

        /// <summary>
        /// Updating as the launcher knows it, or as the agent does.
        /// </summary>
        public async Task<bool> CheckUpdatingAsync(ModulePods modulePod)
        {
            if (_moduleServiceContextManager.Get(modulePod)?.ServiceStatus == ModuleServiceStatus.Updating)
                return true;

            var updater = _moduleProcessorManager.GetModuleUpdater(modulePod);
            // GetModuleUpdater has already logged a missing updater when this returns false.
            return updater != null && await updater.CheckUpdatingAsync();
        }

        /// <summary>
        /// Asks the pod's executor; the default ModuleExecutor always answers false.
        /// </summary>
        public Task<bool> CheckRunAsync(ModulePods modulePod) => _moduleProcessorManager.GetModuleExecutor(modulePod).CheckRunAsync();

        /// <summary>
        /// A role that turns the module updates off.
        /// </summary>
        public bool CheckSkipUpdate()
        {
            var skip = _roleOptionProvider.GetNoModuleUpdate();
            if (skip)
                _logHandler.Debug("[ModuleChecker] module updates are off for the user's role");
            return skip;
        }
    }
}
