using Formula.Data.Modules;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models.Logis.Params;
using ZalvoMex.Events;
using ZalvoMex.Models;
using ZalvoMex.Services.Log;
using ZalvoMex.Services.SelfUpdate;
using Autofac;

namespace ZalvoMex.Services.Modules
{
    /// <summary>
    /// Forwards module calls to the processor manager and logs each result.
    /// </summary>
    public class ModuleController : IModuleController
    {
        private readonly ILogHandler _logHandler;
        private readonly IModuleProcessorManager _moduleProcessorManager;
    }
}
