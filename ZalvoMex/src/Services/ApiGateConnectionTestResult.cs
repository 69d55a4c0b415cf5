/*
 * Result of a connection probe of the API gate. FreeApiService.TryGetRolesAsync sets success
 * alone, or on failure it records whether a TaskCanceledException marked a timeout, along with the
 * gate's error context and the exception.
 */
using Formula.Services.Platform.Data;

using System;

namespace ZalvoMex.Services
{
    public class ApiGateConnectionTestResult
    {
        private readonly bool _isSuccess;

        private readonly bool _isTimedOut;

        private readonly ErrorResultContext _errorResultContext;

        private readonly Exception _exception;

        public ApiGateConnectionTestResult(bool isSuccess, bool isTimedOut, ErrorResultContext errorResultContext, Exception exception)
        {
            _isSuccess = isSuccess;
            _isTimedOut = isTimedOut;
            _errorResultContext = errorResultContext;
            _exception = exception;
        }
    }
}
