/*
 * Contract for looking up a module's updater and executor by pod, and for dropping them all.
 */
using Formula.Data.Modules;
using Formula.Updaters;

namespace ZalvoMex.Services.Modules
{
    public interface IModuleProcessorManager
    {
        IModuleUpdater GetModuleUpdater(ModulePods modulePod);
        IModuleExecutor GetModuleExecutor(ModulePods modulePod);
        void Clear();
    }
}
