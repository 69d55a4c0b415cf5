/*
 * Runs PurpleOn by starting the service's proxy, and answers the run check with the service's
 * connection state. Exit keeps the base's refusal.
 */
using Formula.Data.Modules;
using Formula.Services.Log;
using ZalvoMex.Events;
using ZalvoMex.Models;
using ZalvoMex.Services.PurpleOn;
using System;
using System.Threading.Tasks;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.Modules
{
    public class PurpleOnExecutor : ModuleExecutor
    {
        private readonly Lazy<Services.PurpleOn.IPurpleOnService> _lazyPurpleOnService;

        public PurpleOnExecutor(ModulePods modulePod, Lazy<ILogHandler> lazyLogHandler, Lazy<Services.PurpleOn.IPurpleOnService> lazyPurpleOnService)
            : base(modulePod, lazyLogHandler)
        {
            _lazyPurpleOnService = lazyPurpleOnService;
        }

        /// <summary>
        /// The overlay agent runs once the launcher's link to it is up.
        /// </summary>
        public override Task<bool> ExecuteAsync(ModuleExecuteContext moduleExecuteContext)
        {
            // Returns true without waiting on the proxy; the context is not used.
            _lazyPurpleOnService.Value.StartProxy();
            return Task.FromResult(true);
        }

        public override Task<bool> CheckRunAsync() => Task.FromResult(_lazyPurpleOnService.Value.IsConnected);
    }
}
