/*
 * Contract for one module's updater: its pod and game id, whether an update is running, starting
 * and stopping one, and an event for each status change.
 */
using Formula.Data.Modules;
using ZalvoMex.Events;
using ZalvoMex.Models;
using System;
using System.Threading.Tasks;

namespace ZalvoMex.Services.Modules
{
    public interface IModuleUpdater
    {
        ModulePods ModulePod { get; }
        string GameId { get; }
        Task<bool> CheckUpdatingAsync();
        Task<bool> StartUpdateAsync(UpdateMode updateMode);
        Task<bool> StopUpdateAsync();
        event EventHandler<ModuleUpdateEventArgs> ModuleUpdateStatusChanged;
    }
}
