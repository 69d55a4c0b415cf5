using System;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
using ZalvoMex.Managers;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;

namespace ZalvoMex.ViewModels 
{
    /// <summary>
    /// Controls for one game, holding whether its settings view or build list is open.
    /// </summary>
    public class GameControlViewModel : CALVENIXViewModelBase
    {
        private readonly IGameContext _gameContext;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly ILogHandler _logHandler;
        private readonly IGameSettingStorageService _gameSettingStorageService;

        private bool _isOpenGameSettingView;

        private bool _isOpenGameBuildList;

        private GameInfo _gameInfo;

        private GroupId _groupId;

        /// <summary>
        /// Raised with the game info when its update availability changes.
        /// </summary>
        private EventHandler<GameInfo> _gameInfoCanUpdateChanged;
    }
}
