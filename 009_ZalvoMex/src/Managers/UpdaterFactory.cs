using System;
using Formula.Core;
using Formula.Core.Helpers;
using Formula.Services.Log.Handlers;
using Formula.Storage;
using Formula.Updaters;
using ZalvoMex.Models;
using ZalvoMex.Services;

namespace ZalvoMex.Managers
{
    public class UpdaterFactory
    {
        /// <summary>
        /// Lazy, so the updater manager is built only on first use.
        /// </summary>
        private readonly Lazy<ITinyUpdaterManager> _lazyTinyUpdaterManager = null;
        private readonly Lazy<ILogHandler> _lazyLogHandler = null;
    }
}
