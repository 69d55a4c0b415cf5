using Formula.Data.Modules;
using ZalvoMex.Services.SelfUpdate;

namespace ZalvoMex.Services.Modules
{
    /// <summary>
    /// Moves module state changes into the module contexts.
    /// </summary>
    public class ModuleStateHandler : IModuleStateHandler
    {
        private readonly IModuleServiceContextManager _moduleServiceContextManager;
    }
}
