/*
 * Works out whether a game code's active build is loading, loaded or failed, and pushes that state
 * to the home page's script in the embedded Chromium browser. GetActiveBuildInfo looks at the
 * overall game data status first, then at the group's load state in the game context, and only
 * then picks the build. SendActiveBuild gets or creates the home browser context and drops the
 * push when the browser is not initialized. A failed script call is only logged.
 */
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using ZalvoMex.Cef;
using ZalvoMex.Managers;
using Newtonsoft.Json;
using System.Linq;
using ZalvoMex.Core.Enums;
using ZalvoMex.Extensions;
using ZalvoMex.Models;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Carries the state to the page; its properties serialize under the lowercase names gameCode,
    /// status and message.
    /// </summary>
    public class ActiveBuildInfo
    {
        private readonly string _gameCode;
        private readonly string _status;
        private readonly string _message;

        /// <summary>
        /// Only the loaded case passes a message, which is the build id.
        /// </summary>
        public ActiveBuildInfo(string gameCode, string status, string message = null)
        {
            _gameCode = gameCode;
            _status = status;
            _message = message;
        }

        [JsonProperty("gameCode")]
        public string GameCode => _gameCode;

        /// <summary>
        /// One of <see cref="ActiveBuildStatus"/>.
        /// </summary>
        [JsonProperty("status")]
        public string Status => _status;

        [JsonProperty("message")]
        public string Message => _message;
    }

    public class ActiveBuildService : IActiveBuildService
    {
        private readonly ChromiumWebBrowserManager _chromiumWebBrowserManager;
        private readonly IGameContext _gameContext;
        private readonly IGameDataService _gameDataService;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly INavigationViewContext _navigationViewContext;
        private readonly ILogHandler _logHandler;

        public ActiveBuildService(ChromiumWebBrowserManager chromiumWebBrowserManager, IGameContext gameContext, IGameDataService gameDataService,
                                  IGameInfoManager gameInfoManager, INavigationViewContext navigationViewContext, ILogHandler logHandler)
        {
            _chromiumWebBrowserManager = chromiumWebBrowserManager;
            _gameContext = gameContext;
            _gameDataService = gameDataService;
            _gameInfoManager = gameInfoManager;
            _navigationViewContext = navigationViewContext;
            _logHandler = logHandler;
        }

        /// <summary>
        /// The game code's state goes to the home page's SetActiveBuild, once the home browser is made.
        /// </summary>
        public void SendActiveBuild(string gameCode)
        {
            var info = GetActiveBuildInfo(gameCode);
            // The context is created here when it is missing, even when the push is then skipped.
            var context = _chromiumWebBrowserManager.GetOrCreate(new WebBrowserKey(BrowserContextName.Home, false, BrowserPlatform.Wpf));
            _logHandler.Debug($"[ActiveBuildService] {gameCode}: {info.Status} {info.Message}");
            // Nothing is kept for later: a state sent before the browser is ready is lost unless
            // it is sent again.
            if (!context.IsInitialized)
                return;

            // The script result is handled in a continuation that is not awaited, so
            // SendActiveBuild returns before the page has the state.
            context.Browser.GetBrowser().MainFrame.EvaluateScriptAsync(EvaluateScriptMethods.SetActiveBuild, info).ContinueWith(task =>
            {
                // IsFaulted is checked first so that Result is never read on a faulted task, where
                // reading it would throw; the logged text prefers the exception's message over the
                // script's.
                if (task.IsFaulted || !task.Result.Success)
                    _logHandler.WriteError($"[ActiveBuildService] {gameCode}: {task.Exception?.GetBaseException().Message ?? task.Result.Message}");
            });
        }

        /// <summary>
        /// Loading while the games or the game's group load, error when they failed or the code names
        /// no game; else loaded, with the active build: the selected one when it is the game's, else
        /// the group's build in service.
        /// </summary>
        private ActiveBuildInfo GetActiveBuildInfo(string gameCode)
        {
            // Any data status other than these three falls through to the group checks.
            switch (_gameDataService.DataStatus)
            {
                case GameDataStatus.Loading:
                    return new ActiveBuildInfo(gameCode, ActiveBuildStatus.Loading);
                case GameDataStatus.Error:
                case GameDataStatus.NetworkError:
                    return new ActiveBuildInfo(gameCode, ActiveBuildStatus.Error);
            }

            // A code with no group info is an error even though the data has loaded.
            var gameGroupInfo = _gameInfoManager.GetGameGroupInfos(gameCode).FirstOrDefault();
            if (gameGroupInfo == null)
                return new ActiveBuildInfo(gameCode, ActiveBuildStatus.Error);

            // Any other group state goes on to pick the build.
            switch (_gameContext.GetGameGroupLoadState(gameGroupInfo.GroupId))
            {
                case GameGroupLoadState.Loading:
                    return new ActiveBuildInfo(gameCode, ActiveBuildStatus.Loading);
                case GameGroupLoadState.Failed:
                    return new ActiveBuildInfo(gameCode, ActiveBuildStatus.Error);
            }

            var selected = _gameContext.SelectedGameInfo;
            // object.Equals makes a missing selection compare false. Example: with a build of
            // group A selected and group B asked for, the result is B's open instance build, or
            // its game data build when that is null.
            var gameInfo = Equals(selected?.GroupId, gameGroupInfo.GroupId) ? selected : gameGroupInfo.OpenInstanceInfo ?? gameGroupInfo.GameDataInfo;
            return new ActiveBuildInfo(gameCode, ActiveBuildStatus.Loaded, gameInfo.BuildId.Value);
        }
    }
}
