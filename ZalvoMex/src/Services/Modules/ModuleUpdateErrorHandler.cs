/*
 * An update error handler for a module, holding the error, the module update handler and the
 * update mode it was created with.
 */
using Formula.Updaters.Data;
using ZalvoMex.Handlers;
using ZalvoMex.Models;

namespace ZalvoMex.Services.Modules
{
    public class ModuleUpdateErrorHandler : IUpdateErrorHandler
    {
        private readonly UpdateError _error;
        private readonly IModuleUpdateHandler _moduleUpdateHandler;
        private readonly UpdateMode _updateMode;

        public ModuleUpdateErrorHandler(UpdateError error, IModuleUpdateHandler moduleUpdateHandler, UpdateMode updateMode)
        {
            _error = error;
            _moduleUpdateHandler = moduleUpdateHandler;
            _updateMode = updateMode;
        }
    }
}
