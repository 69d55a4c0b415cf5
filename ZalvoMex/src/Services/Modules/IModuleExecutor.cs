/*
 * Contract for one module's executor: run it with a context, exit it, and ask whether it runs.
 */
using Formula.Data.Modules;
using Formula.Updaters;
using ZalvoMex.Events;
using ZalvoMex.Models;
using ZalvoMex.Services.Agent;
using System.Threading.Tasks;

namespace ZalvoMex.Services.Modules
{
    public interface IModuleExecutor
    {
        Task<bool> ExecuteAsync(ModuleExecuteContext moduleExecuteContext);
        Task<bool> ExitAsync();
        Task<bool> CheckRunAsync();
    }
}
