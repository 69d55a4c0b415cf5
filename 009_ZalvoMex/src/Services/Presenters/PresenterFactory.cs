using ZalvoMex.Handlers;
using System;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.Presenters
{
    /// <summary>
    /// Creates presenters that share a lazy log handler.
    /// </summary>
    public class PresenterFactory
    {
        private readonly Lazy<ILogHandler> _lazyLogHandler;
    }
}
