using System.Threading.Tasks;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Common;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Exceptions;

namespace ZalvoMex.Handlers
{
    public abstract partial class ApiErrorHandlerBase : IApiErrorHandler
    {
        private readonly ILogHandler _logHandler;

        /// <summary>
        /// T must have a parameterless constructor, so that the handler can create the exception
        /// type for each error.
        /// </summary>
        public abstract Task HandleAsync<T>(ErrorResultContext errorContext)
            where T : ApiExceptionBase, new();
    }
}
