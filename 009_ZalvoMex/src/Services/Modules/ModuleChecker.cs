using Formula.Data.Modules;
using ZalvoMex.Constants;
using ZalvoMex.Options;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.Modules
{
    /// <summary>
    /// Combines module context, role options and processor state to answer module checks.
    /// </summary>
    public class ModuleChecker : IModuleChecker
    {
        private readonly ILogHandler _logHandler;
        private readonly IModuleProcessorManager _moduleProcessorManager;
        private readonly IModuleServiceContextManager _moduleServiceContextManager;
        /// <summary>
        /// Role options can force module updates to be skipped.
        /// </summary>
        private readonly IRoleOptionProvider _roleOptionProvider;
    }
}
