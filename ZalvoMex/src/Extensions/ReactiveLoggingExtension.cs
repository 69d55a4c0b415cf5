/*
 * A static extension class that keeps one log handler shared by all of its callers.
 */
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Extensions
{
    /// <summary>
    /// Reactive 로깅 확장
    /// </summary>
    public static class ReactiveLoggingExtension
    {
        #region Fields

        private static ILogHandler _logHandler;

        #endregion Fields
    }
}
