using System;
using Formula.Data.Modules;
using ZalvoMex.Managers;

namespace ZalvoMex.Services.Modules
{
    /// <summary>
    /// The update handler of each module.
    /// </summary>
    public class ModuleUpdateHandlerManager : ExtendedManager<ModulePods, IModuleUpdateHandler>
    {
        public ModuleUpdateHandlerManager(Func<ModulePods, IModuleUpdateHandler> valueFactory)
            : base(valueFactory)
        {
        }
    }
}
