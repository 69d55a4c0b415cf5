using System;
using Formula.Data.Modules;
using ZalvoMex.Managers;

namespace ZalvoMex.Services.Modules
{
    /// <summary>
    /// Keeps one context per module.
    /// </summary>
    public class ModuleServiceContextManager : ExtendedManager<ModulePods, IModuleServiceContext>, IModuleServiceContextManager
    {
        /// <summary>
        /// A module's context is made at its first ask; null for a module not configured.
        /// </summary>
        public ModuleServiceContextManager(Func<ModulePods, IModuleServiceContext> valueFactory)
            : base(valueFactory)
        {
        }
    }
}
