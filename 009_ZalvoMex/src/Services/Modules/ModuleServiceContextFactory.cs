using System;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.Modules
{
    /// <summary>
    /// Builds module service contexts that share a lazy log handler.
    /// </summary>
    public class ModuleServiceContextFactory
    {
        private readonly Lazy<ILogHandler> _lazyLogHandler;
    }
}
