/*
 * Execute context for PurpleBox that adds an optional option string, null by default, to the
 * base's run option and auto-run flag.
 */
using ZalvoMex.Events;
using ZalvoMex.Models;

namespace ZalvoMex.Services.Modules
{
    public class PurpleBoxExecuteContext : ModuleExecuteContext
    {
        private string _option;

        public PurpleBoxExecuteContext(ModuleExecuteOption executeOption = ModuleExecuteOption.Foreground, bool isAutoRun = false, string option = null)
            : base(executeOption, isAutoRun)
        {
            _option = option;
        }

        public string Option => _option;
    }
}
