#pragma warning disable CS0612

using System;
using System.Reactive.Linq;
using Formula.Data.Game;
using Formula.Infrastructure.Log;
using ZalvoMex.Managers;
using Formula.Services.Api.Exceptions;
using Formula.Services.Log.Data.GameDataCheck;
using Formula.Services.Log.Handlers;
using Formula.Data.Game.Network;
using Formula.Updaters.Data;

namespace ZalvoMex.Services.UpdateSystem
{
    public class UpdateInfoChecker : IUpdateInfoChecker
    {
        /// <summary>
        /// Version value that marks a failed connection.
        /// </summary>
        public const int ConnectionFailed = -1;
        /// <summary>
        /// Lazy so the log handler and updater manager are resolved only on first use.
        /// </summary>
        private readonly Lazy<ILogHandler> _lazyLogHandler;
        private readonly Lazy<ITinyUpdaterManager> _lazyTinyUpdaterManager;
    }
}
