/*
 * Contract for running, exiting and stopping a module, and for starting its update with a handler
 * for its update events; every call takes the module pod it acts on.
 */
using Formula.Data.Modules;
using ZalvoMex.Events;
using ZalvoMex.Models;
using ZalvoMex.Services.SelfUpdate;
using System;
using System.Threading.Tasks;

namespace ZalvoMex.Services.Modules
{
    public interface IModuleController
    {
        Task<bool> ExecuteAsync(ModulePods modulePod, ModuleExecuteContext moduleExecuteContext);
        Task<bool> ExitAsync(ModulePods modulePod);
        Task<ModuleUpdateStartResult> StartUpdateAsync(ModulePods modulePod, UpdateMode updateMode, Action<ModuleUpdateEventArgs> eventHandler);
        Task<bool> StopUpdateAsync(ModulePods modulePod);
    }
}
