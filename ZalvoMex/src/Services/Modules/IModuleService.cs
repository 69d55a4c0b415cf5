/*
 * Contract for the module service as a whole: running and exiting modules, reading a module's
 * context, and starting or stopping updates. StartUpdateAllAsync takes optional target pods, a
 * completion handler, a cancellation token and a sequential flag. CheckUpdateAndExecuteAsync takes
 * an update mode, Update by default, and an optional execute context. Initialize and Clear set up
 * and drop its state.
 */
using System.Threading;
using Formula.Data.Modules;
using ZalvoMex.Models;
using ZalvoMex.Services.SelfUpdate;
using System;
using System.Threading.Tasks;

namespace ZalvoMex.Services.Modules
{
    public interface IModuleService
    {
        Task<bool> ExecuteAsync(ModulePods modulePod, ModuleExecuteContext moduleExecuteContext);
        Task ExitAsync(ModulePods modulePod);
        IModuleServiceContext GetModuleServiceContext(ModulePods modulePod);
        Task StartUpdateAllAsync(ModulePods[] targetModulePods = null, Action<ModuleUpdateResult> completeHandler = null, CancellationToken? cancellationToken = default, bool sequential = false); 
        Task<ModuleUpdateStartResult> StartUpdateAsync(ModulePods modulePod, UpdateMode updateMode, Action<ModuleUpdateResult> completeHandler = null, bool force = false);
        Task StopUpdateAsync(ModulePods modulePod);
        Task<bool> CheckUpdateAndExecuteAsync(ModulePods modulePod, UpdateMode updateMode = UpdateMode.Update, ModuleExecuteContext moduleExecuteContext = null);
        void Clear();
        void Initialize();
    }
}
