/*
 * Turns the platform's game responses into game groups for the game info manager. Each game
 * becomes a group keyed by its app group code, holding one GameInfo per non-server build. Each
 * GameInfo gets development, in-service, service and publisher flags derived from the response,
 * and an update target set from the launcher configuration and the user's install path. Each
 * GameInfo is then handed to the game info service for its install info. Under a lock, the groups
 * replace those with the same ids in the manager.
 */
using Formula.Data.Game;
using Formula.Data.Launcher;
using Formula.Domain;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data.PurpleConsole.Response;
using Formula.Updaters.Data;

using ZalvoMex.Managers;
using ZalvoMex.Services.Game;

using ZalvoMex.Infrastructure;
using ZalvoMex.Models;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ZalvoMex.Services
{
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
        /// Services come as one '#'-separated string, so purple_on#purple_gamebar splits into two
        /// names and sets SupportsPurpleOn.
        /// </summary>
        private const char SplitChar = '#';

        private const string LobbyUriFormat = "/home/{0}/lobby";

        /// <summary>
        /// Static and case-insensitive, so all factories share one locale object per name. It is
        /// declared read-only but written through a cast, under its own lock.
        /// </summary>
        private static readonly IReadOnlyDictionary<string, Formula.Domain.Locale> _cachedLocaleDictionary = new Dictionary<string, Formula.Domain.Locale>(StringComparer.OrdinalIgnoreCase);

        private static readonly PublisherType[] _incompatiblePublishers = new PublisherType[2] { PublisherType.GameXd, PublisherType.State };

        private readonly IGameInfoManager _gameInfoManager;

        private readonly IGameInfoService _gameInfoService;

        private readonly object _lock = new object();

        private readonly ILogHandler _logHandler;

        private readonly AppSettingService _appSettingService;

        private readonly LauncherAppConfig _launcherAppConfig;

        public GameInfoFactory(IGameInfoManager gameInfoManager, IGameInfoService gameInfoService, ILogHandler logHandler, AppSettingService appSettingService,
                               LauncherAppConfig launcherAppConfig)
        {
            _gameInfoManager = gameInfoManager;
            _gameInfoService = gameInfoService;
            _logHandler = logHandler;
            _appSettingService = appSettingService;
            _launcherAppConfig = launcherAppConfig;
        }

        /// <summary>
        /// Turns each game into its group of builds and puts the groups in the game info manager, in place of
        /// the groups they had; returns the groups made.
        /// </summary>
        public GameGroupInfo[] AddOrUpdate(IEnumerable<GameResponse> games)
        {
            // Games with only server builds give empty groups, which are dropped and never reach
            // the manager.
            var gameGroupInfos = games.Select(Create).Where(x => x.GameInfos.Length > 0).ToArray();
            // The lock keeps two calls from interleaving their writes to the manager.
            lock (_lock)
            {
                foreach (var gameGroupInfo in gameGroupInfos)
                {
                    _gameInfoManager.AddOrUpdate(gameGroupInfo.GroupId, gameGroupInfo);
                }
            }

            _logHandler.Debug($"[GameInfoFactory] {gameGroupInfos.Length} game groups");
            return gameGroupInfos;
        }

        /// <summary>
        /// A game's group is its app group; a game without builds of its own is its one build. Server builds
        /// are left out. Each build is updated from the service network's game update server under its game id,
        /// into its game id's folder under the install path the user set.
        /// </summary>
        private GameGroupInfo Create(GameResponse game)
        {
            var gameInstallPath = _appSettingService.GetSetting<GeneralSetting>().GameInstallPath;
            var groupId = GroupId.FromValue(game.AppGroupCode);
            // A game from the works source or in dev status is a development game, and none of its
            // builds counts as in service.
            var isDevelopment = game.Source == SourcePurpleWorks || game.Status == StatusDev;
            var services = (game.Services ?? string.Empty).Split(SplitChar);
            // A game without builds stands as one build, so game code abc in app group g gives
            // build id and game id abc and app id g.
            var builds = game.Builds ?? new[] { new GameBuildResponse { BuildId = game.GameCode, GameId = game.GameCode, AppId = game.AppGroupCode, Status = game.Status } };
            var gameInfos = builds.Where(x => x.ContentType != BuildContentTypeServer).Select(build =>
            {
                var gameInfo = new GameInfo
                {
                    BuildId = BuildId.FromValue(build.BuildId),
                    GroupId = groupId,
                    GameId = build.GameId,
                    GameCode = game.GameCode,
                    AppGroupCode = game.AppGroupCode,
                    AppId = build.AppId,
                    Name = game.Name,
                    GameGroupType = isDevelopment ? GameGroupType.Development : GameGroupType.Live,
                    PublisherType = Enum.TryParse(game.Publisher, true, out PublisherType publisherType) ? publisherType : (PublisherType?)null,
                    IsInService = !isDevelopment && build.Status != StatusDev,
                    SupportsPurpleOn = services.Contains(ServicePurpleOn),
                    LobbyUri = string.Format(LobbyUriFormat, build.GameId),
                    Locale = GetLocale(game.Locale),
                    UpdateInfo = new UpdateInfo
                    {
                        Address = _launcherAppConfig.GameUpdateHost, GameId = build.GameId, CompanyId = _launcherAppConfig.GameUpdateCompanyId,
                        TargetDirectory = Path.Combine(gameInstallPath, build.GameId),
                    },
                };
                // A publisher parsed, ignoring case, as GameXd or State marks the game
                // incompatible. A name that matches no enum member gives null, which is never
                // incompatible.
                gameInfo.IsIncompatible = gameInfo.PublisherType.HasValue && _incompatiblePublishers.Contains(gameInfo.PublisherType.Value);
                _gameInfoService.SetGameInstallInfo(gameInfo);
                return gameInfo;
            });
            return new GameGroupInfo(groupId, gameInfos);
        }

        /// <summary>
        /// One locale object per name, kept for all factories.
        /// </summary>
        private Formula.Domain.Locale GetLocale(string name)
        {
            // A null or empty name gives no locale and leaves the cache unchanged.
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            lock (_cachedLocaleDictionary)
            {
                var locales = (Dictionary<string, Formula.Domain.Locale>)_cachedLocaleDictionary;
                // The first spelling seen is stored, so en-US followed by EN-us returns the same
                // object.
                return locales.TryGetValue(name, out var locale) ? locale : locales[name] = new Formula.Domain.Locale(name);
            }
        }
    }
}
