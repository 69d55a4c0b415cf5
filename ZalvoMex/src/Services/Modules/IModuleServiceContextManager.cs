using Formula.Data.Modules;
using ZalvoMex.Managers;

namespace ZalvoMex.Services.Modules
{
    /// <summary>
    /// The state of each module, by module.
    /// </summary>
    public interface IModuleServiceContextManager : IExtendedManager<ModulePods, IModuleServiceContext>
    {
    }
}
