/*
 * Contract for asking whether a module is updating or running, and whether module updates are
 * skipped.
 */
using Formula.Data.Modules;
using System.Threading.Tasks;

namespace ZalvoMex.Services.Modules
{
    public interface IModuleChecker
    {
        Task<bool> CheckUpdatingAsync(ModulePods modulePod);
        Task<bool> CheckRunAsync(ModulePods modulePod);
        bool CheckSkipUpdate();
    }
}
