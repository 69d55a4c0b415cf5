/*
 * A pre-order service that holds the app service container, the game user context, the game info
 * manager and a log handler. All four are readonly, so they can only be set during construction.
 */
using ZalvoMex.Infrastructure;
using ZalvoMex.Managers;
using ZalvoMex.Services.Agent;
using ArtCore.Core.Constants.Agent;
using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Enums;
using Formula.Services.Platform.Standalones;
using ZalvoMex.Core.Constants;
using ZalvoMex.Models;
using ZalvoMex.Services.Game;

namespace ZalvoMex.Services
{
    public class GamePreOrderService : IGamePreOrderService
    {
        #region Fields

        private readonly IAppServiceContainer _appServiceContainer;
        private readonly IGameUserContext _gameUserContext;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly ILogHandler _logHandler;

        #endregion
    }
}
