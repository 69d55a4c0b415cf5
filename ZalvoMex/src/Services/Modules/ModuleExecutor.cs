/*
 * Default executor for modules that have no executor of their own. It runs and exits nothing,
 * answers false to every call, and logs the refused run or exit with the pod's name. Subclasses
 * override the three calls, and the protected properties give them the pod and the log handler.
 */
using System;
using Formula.Data.Modules;
using Formula.Services.Log.Handlers;
using System.Threading.Tasks;

namespace ZalvoMex.Services.Modules
{
    public class ModuleExecutor : IModuleExecutor
    {
        private readonly Lazy<ILogHandler> _lazyLogHandler;
        private readonly ModulePods _modulePod;

        public ModuleExecutor(ModulePods modulePod, Lazy<ILogHandler> lazyLogHandler)
        {
            _modulePod = modulePod;
            _lazyLogHandler = lazyLogHandler;
        }

        protected ModulePods ModulePod => _modulePod;

        /// <summary>
        /// Resolved on first use, not when the executor is made.
        /// </summary>
        protected ILogHandler LogHandler => _lazyLogHandler.Value;

        /// <summary>
        /// A module without an executor of its own is not run by the launcher.
        /// </summary>
        public virtual Task<bool> ExecuteAsync(ModuleExecuteContext moduleExecuteContext)
        {
            LogHandler.Debug($"[ModuleExecutor] {_modulePod} is not run by the launcher");
            return Task.FromResult(false);
        }

        public virtual Task<bool> ExitAsync()
        {
            LogHandler.Debug($"[ModuleExecutor] {_modulePod} is not run by the launcher");
            return Task.FromResult(false);
        }

        /// <summary>
        /// False means the module is reported as not running.
        /// </summary>
        public virtual Task<bool> CheckRunAsync() => Task.FromResult(false);
    }
}
