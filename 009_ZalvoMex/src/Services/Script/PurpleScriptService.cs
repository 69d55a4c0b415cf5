using Formula.Core.Extensions;
using Formula.Core.Handlers;
using Formula.Core.Types;
using Formula.Data.Game;
using Formula.Data.Models;
using Formula.Services.Log.Data;
using Formula.Services.Log.Handlers;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.UpdateSystem;
using ZalvoMex.Services.UpdateSystem.Handlers;
using System;
using System.Collections.Concurrent;

namespace ZalvoMex.Services.Script
{
    /// <summary>
    /// Finds script files for a game and keeps one processor per issued ticket.
    /// </summary>
    public sealed class PurpleScriptService : IPurpleScriptService
    {
        #region 내부 변수

        /// <summary>
        /// Only files matching *.pisf are treated as scripts.
        /// </summary>
        private const string ScriptFilePattern = "*.pisf";
        private readonly ILogHandler _logHandler;
        private readonly IUpdateInfoChecker _updateInfoChecker;
        /// <summary>
        /// Ticket-to-processor map; it is concurrent so installs can run in parallel.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, IPurpleScriptProcessor> _installationManager = [];
        #endregion 내부 변수
    }
}
