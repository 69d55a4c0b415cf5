/*
 * An exception for a module update failure, holding the module name, the update error and the
 * log's exception parameters.
 */
using System;
using Formula.Services.Log.Models.Logis.Params;
using Formula.Updaters.Data;

namespace ZalvoMex.Exceptions
{
    public partial class ModuleUpdateException : Exception, IExceptionParam
    {
        private readonly UpdateError _updateError;

        private readonly string _moduleName;

        private readonly ExceptionParams _exceptionParams;
    }
}
