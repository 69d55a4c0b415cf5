/*
 * A base for API error handlers. A subclass decides in HandleAsync what to do with an error, and
 * calls CreateException to build the typed exception, which also writes an error log line.
 */
using System.Threading.Tasks;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Exceptions;

namespace ZalvoMex.Handlers
{
    public abstract partial class ApiErrorHandlerBase : IApiErrorHandler
    {
        private readonly ILogHandler _logHandler;

        protected ApiErrorHandlerBase(ILogHandler logHandler)
        {
            _logHandler = logHandler;
        }

        public abstract Task HandleAsync<T>(ErrorResultContext errorContext)
            where T : ApiExceptionBase, new();

        /// <summary>
        /// Makes the exception of the error and logs it.
        /// </summary>
        protected T CreateException<T>(ErrorResultContext errorContext)
            where T : ApiExceptionBase, new()
        {
            var exception = new T { ErrorContext = errorContext };
            // The line names the concrete handler type and the exception type before the message,
            // as in "[HandlerName] ExceptionName message".
            _logHandler.WriteError($"[{GetType().Name}] {typeof(T).Name} {exception.Message}");
            return exception;
        }
    }
}
