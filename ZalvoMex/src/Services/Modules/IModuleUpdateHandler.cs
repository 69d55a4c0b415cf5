using System.Threading.Tasks;
using Formula.Data.Modules;

namespace ZalvoMex.Services.Modules
{
    /// <summary>
    /// Stops the update of a module; a module's update error keeps it.
    /// </summary>
    public interface IModuleUpdateHandler
    {
        Task StopUpdateAsync(ModulePods modulePod);
    }
}
