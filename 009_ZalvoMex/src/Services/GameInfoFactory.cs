using Formula.Core.Reflections;
using Formula.Data.Game;
using Formula.Domain;
using Formula.Localization;
using Formula.Services.Log.Logging;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data.PurpleConsole.Response;

using ZalvoMex.Core.Extensions;
using ZalvoMex.Managers;
using ZalvoMex.Services.Game;

using ZalvoMex.Infrastructure;
using ZalvoMex.Localization;

using System;
using System.Collections.Generic;

namespace ZalvoMex.Services
{
    /// <summary>
    /// Turns catalogue responses into GameInfo; publishers listed below are marked incompatible.
    /// </summary>
    public class GameInfoFactory
    {
        private const string SourcePurpleWorks = "purple_works";

        private const string StatusDev = "dev";

        private const string ServicePurpleOn = "purple_on";

        private const string ServicePurpleGameBar = "purple_gamebar";

        private const string BuildContentTypeServer = "Server";

        private const string AppConfigVersion = "PURPLE";

        private const string StageBuildPrefix = "stage_";

        private const string UnknownField = "Unknown";

        /// <summary>
        /// Compound fields are split on '#'.
        /// </summary>
        private const char SplitChar = '#';

        /// <summary>
        /// Builds a lobby path, for example "/home/abc/lobby" for game id "abc".
        /// </summary>
        private const string LobbyUriFormat = "/home/{0}/lobby";

        /// <summary>
        /// Locale lookup ignores case.
        /// </summary>
        private static readonly IReadOnlyDictionary<string, Formula.Domain.Locale> _cachedLocaleDictionary = new Dictionary<string, Formula.Domain.Locale>(StringComparer.OrdinalIgnoreCase);

        private static readonly PublisherType[] _incompatiblePublishers = new PublisherType[2] { PublisherType.GameXd, PublisherType.State };

        private readonly IGameInfoManager _gameInfoManager;

        private readonly IGameInfoService _gameInfoService;

        private readonly object _lock = new object();

        private readonly ILogHandler _logHandler;
    }
}
