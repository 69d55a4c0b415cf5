using System;
using System.Threading.Tasks;
using Formula.Data.Modules;
using ZalvoMex.Models;

namespace ZalvoMex.Services.Modules
{
    /// <summary>
    /// Starts and stops the update of a module; an update error keeps it so the update can be
    /// retried.
    /// </summary>
    public interface IModuleUpdateHandler
    {
        Task<ModuleUpdateStartResult> StartUpdateAsync(ModulePods modulePod, UpdateMode updateMode, Action<ModuleUpdateResult> completeHandler = null, bool force = false);
        Task StopUpdateAsync(ModulePods modulePod);
    }
}
