using Formula.Data.Common.Game;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using ZalvoMex.Cef;
using ZalvoMex.Managers;
using Newtonsoft.Json;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Holds the values for one active build report: game code, status and message.
    /// </summary>
    public class ActiveBuildInfo
    {
        private readonly string _gameCode;
        private readonly string _status;
        private readonly string _message;
    }

    /// <summary>
    /// Sends active build information for a game code to the embedded browser.
    /// </summary>
    public class ActiveBuildService : IActiveBuildService
    {
        private readonly ChromiumWebBrowserManager _chromiumWebBrowserManager;
        private readonly IGameContext _gameContext;
        private readonly IGameDataService _gameDataService;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly INavigationViewContext _navigationViewContext;
        private readonly ILogHandler _logHandler;
    }
}
