using System.Threading.Tasks;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Exceptions;

namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Handles the errors of a platform API as exceptions of the type given.
    /// </summary>
    public interface IApiErrorHandler
    {
        Task HandleAsync<T>(ErrorResultContext errorContext)
            where T : ApiExceptionBase, new();
    }
}
