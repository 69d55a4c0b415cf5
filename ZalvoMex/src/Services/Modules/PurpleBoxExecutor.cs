/*
 * Runs and closes PurpleBox. Running goes through the PurpleBox service; closing and the run check
 * go through the PurpleZone agent. Run and exit share one busy flag, so while either is in
 * progress, another run or exit returns false.
 */
using Formula.Data.Modules;
using Formula.Services.Log;
using Formula.Updaters;
using ZalvoMex.Events;
using ZalvoMex.Models;
using ZalvoMex.Services.Agent;
using System;
using System.Threading.Tasks;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.Modules
{
    public class PurpleBoxExecutor : ModuleExecutor
    {
        private readonly object _lock = new object();

        private readonly Lazy<IPurpleZoneAgentService> _lazyPurpleZoneAgentService;
        private readonly Lazy<IPurpleBoxService> _lazyPurpleBoxService;

        private bool _isBusy = false;

        public PurpleBoxExecutor(ModulePods modulePod, Lazy<ILogHandler> lazyLogHandler, Lazy<IPurpleZoneAgentService> lazyPurpleZoneAgentService, Lazy<IPurpleBoxService> lazyPurpleBoxService)
            : base(modulePod, lazyLogHandler)
        {
            _lazyPurpleZoneAgentService = lazyPurpleZoneAgentService;
            _lazyPurpleBoxService = lazyPurpleBoxService;
        }

        /// <summary>
        /// A plain context is converted, so the PurpleBox service always gets a
        /// PurpleBoxExecuteContext; a converted one has a null option.
        /// </summary>
        public override Task<bool> ExecuteAsync(ModuleExecuteContext moduleExecuteContext) =>
            RunOnceAsync(() => _lazyPurpleBoxService.Value.ExecutePurpleBoxAsync(moduleExecuteContext as PurpleBoxExecuteContext ?? new PurpleBoxExecuteContext(moduleExecuteContext.ExecuteOption, moduleExecuteContext.IsAutoRun)));

        public override Task<bool> ExitAsync() => RunOnceAsync(() => _lazyPurpleZoneAgentService.Value.ClosePurpleBoxAsync());

        /// <summary>
        /// The agent is asked by the pod's name, and this check does not take the busy flag.
        /// </summary>
        public override Task<bool> CheckRunAsync() => _lazyPurpleZoneAgentService.Value.CheckRunPurpleBoxAsync(ModulePod.ToString());

        /// <summary>
        /// A run or exit asked for while another is in progress is refused.
        /// </summary>
        private async Task<bool> RunOnceAsync(Func<Task<bool>> action)
        {
            lock (_lock)
            {
                if (_isBusy)
                    return false;
                _isBusy = true;
            }

            try
            {
                // The flag is cleared in finally, so a throwing action does not leave the executor
                // refusing every later call.
                return await action();
            }
            finally
            {
                lock (_lock)
                    _isBusy = false;
            }
        }
    }
}
