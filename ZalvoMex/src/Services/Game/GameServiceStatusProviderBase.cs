/*
 * Base of the status providers; it gives them a log handler that is resolved on the first use of
 * LogHandler.
 */
using Formula.Services.Log.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using System;

namespace ZalvoMex.Services.Game
{
    public class GameServiceStatusProviderBase
    {
        private readonly Lazy<ILogHandler> _logHandler;

        public GameServiceStatusProviderBase(Lazy<ILogHandler> logHandler)
        {
            _logHandler = logHandler;
        }

        protected ILogHandler LogHandler => _logHandler.Value;
    }
}
