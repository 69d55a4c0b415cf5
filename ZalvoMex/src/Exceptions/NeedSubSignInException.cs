/*
 * An exception carrying an error code and the log's exception parameters.
 */
using System;
using Formula.Services.Log.Models.Logis.Params;

namespace ZalvoMex.Exceptions
{
    public partial class NeedSubSignInException : Exception, IExceptionParam
    {
        private readonly int _errorCode;

        private readonly ExceptionParams _exceptionParams;
    }
}
