/*
 * Options for running a module: foreground by default, plus whether the run is automatic. The
 * option can change after construction, but the auto-run flag cannot.
 */
using ZalvoMex.Models;

namespace ZalvoMex.Services.Modules
{
    public class ModuleExecuteContext
    {
        private ModuleExecuteOption _executeOption;
        private readonly bool _isAutoRun;

        public ModuleExecuteContext(ModuleExecuteOption executeOption = ModuleExecuteOption.Foreground, bool isAutoRun = false)
        {
            _executeOption = executeOption;
            _isAutoRun = isAutoRun;
        }

        public ModuleExecuteOption ExecuteOption { get => _executeOption; set => _executeOption = value; }

        public bool IsAutoRun => _isAutoRun;
    }
}
