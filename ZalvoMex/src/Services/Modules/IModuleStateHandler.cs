/*
 * Contract for feeding module events into the module contexts: automatic update start and end,
 * service status changes, and the launcher's self-update status.
 */
using Formula.Data.Modules;
using ZalvoMex.Models;
using ZalvoMex.Services.SelfUpdate;

namespace ZalvoMex.Services.Modules
{
    public interface IModuleStateHandler
    {
        void AutoUpdateStarted(ModulePods modulePod, bool autoRun);
        void AutoUpdateCompleted(ModulePods modulePod);
        void ModuleServiceStatusChanged(ModulePods modulePod, ModuleServiceStatus moduleServiceStatus);
        void ModuleDisabledStatusChanged(ModulePods modulePod, SelfUpdateStatus selfUpdateStatus);
    }
}
