using System;
using Formula.Data.Game;
using Formula.Data.Managers;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data.Partners;
using Formula.Services.ThirdPartySignIn;
using Formula.Updaters;
using Formula.Updaters.Models;
using ZalvoMex.Services.Modules.Processers;

namespace ZalvoMex.Managers
{
    /// <summary>
    /// Every dependency here is Lazy. Nothing is constructed until this factory first reads Value,
    /// so these managers can be built in any order.
    /// </summary>
    public class UpdaterManagerFactory
    {
        private readonly Lazy<IManagerReloadHandler> _lazyManagerReloadHandler;
        private readonly Lazy<IManager<TinyUpdater>> _lazyTinyUpdaterManager;
        private readonly Lazy<IPurpleDataManager> _lazyPurpleDataManager;
        /// <summary>
        /// The log handler is Lazy too, so logging is not available until something reads Value.
        /// </summary>
        private readonly Lazy<ILogHandler> _lazyLogHandler;
    }
}
