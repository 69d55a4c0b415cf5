using ZalvoMex.Models;

namespace ZalvoMex.Services.Modules
{
    /// <summary>
    /// Options for running a module.
    /// </summary>
    public class ModuleExecuteContext
    {
        private ModuleExecuteOption _executeOption;
        /// <summary>
        /// True when the run was started automatically rather than by the user.
        /// </summary>
        private readonly bool _isAutoRun;
    }
}
