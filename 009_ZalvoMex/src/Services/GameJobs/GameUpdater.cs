using Formula.State.GameJobs;
using System;
using Autofac;
using Formula.Core.Handlers;
using Formula.Data.Game;
using Formula.Data.UpdateSystem;
using Formula.Services.ClientAim;
using Formula.Services.Log;
using Formula.Services.Log.Models;
using Formula.Services.Log.Models.Logis.Params;
using Formula.Services.CALVENIX;
using Formula.Services.CALVENIXMenu;
using ZalvoMex.Helpers;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.GameChecker;
using ZalvoMex.Services.UpdateCenter;
using INGP10 = Formula.Services.CALVENIX.INGP10;
using IStringResource = Formula.Core.Handlers.IStringResource;
using ILogDHandler = ZalvoMex.Handlers.ILogDHandler;
using Formula.Infrastructure.LogD;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Game updater that adds level updates, where a game may become playable before every level is
    /// downloaded.
    /// </summary>
    public class GameUpdater : GameUpdaterBase
    {
        /// <summary>
        /// Maps updater errors to game update errors; each instance creates its own mapper.
        /// </summary>
        private readonly ErrorMapperBase _errorMapper = new GameUpdateErrorMapper();
        private const int DefaultLevel = 0;
        /// <summary>
        /// A completed level of 1 or higher means the game can be played.
        /// </summary>
        private const int PlayableLevel = 1;

        private readonly ICorePropertyHandler _corePropertyHandler;
        /// <summary>
        /// Lazy, so the checker is only resolved when it is first needed.
        /// </summary>
        private readonly Lazy<IGameChecker> _gameChecker;
        private readonly Lazy<ILogDHandler> _logDHandler;
        private readonly Lazy<IUpdateCenterContextSupplier> _updateCenterContextSupplier;

        private StringProps _commonProps;
        /// <summary>
        /// Highest level finished so far; DefaultLevel, which is 0, means none.
        /// </summary>
        private int _completedLevel;
        private GameUpdateParams _gameUpdateParams;
        private bool _isLevelUpdateMode;
        /// <summary>
        /// Set once the level update event should be raised, so it is not raised again.
        /// </summary>
        private bool _raiseLevelUpdateEvent;
    }
}
