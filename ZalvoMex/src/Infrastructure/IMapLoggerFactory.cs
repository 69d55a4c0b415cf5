/*
 * Declares the creation of a log handler tied to a given ApiGate.
 */
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Services;

namespace ZalvoMex.Infrastructure
{
    public interface IMapLoggerFactory
    {
        ILogHandler Create(ApiGate apiGate);
    }
}
