using Formula.Core;
using Formula.Core.Experiments;
using Formula.Core.Extensions;
using Formula.Core.Handlers;
using Formula.Data;
using Formula.Data.Game;
using Formula.Data.Game.Experiment;
using Formula.Data.GameServices;
using Formula.Data.Models;
using Formula.Data.Purple;
using Formula.Domain;
using ZalvoMex.Services.UpdateSystem;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.SelfUpdate
{
    /// <summary>
    /// Checks update info and roles to decide between the major and minor services.
    /// </summary>
    public abstract class SelfUpdateServiceBase
	{
        #region Private Fields
        private readonly SelfUpdateContext _selfUpdateContext;
        private readonly ILogHandler _logHandler;
        private readonly IRoleOptionProvider _roleOptionProvider;
        private readonly IUpdateInfoChecker _updateInfoChecker;
        /// <summary>
        /// The active update service, kept after it starts.
        /// </summary>
        private IPurpleUpdateService _purpleUpdateService;
        private Formula.Data.Game.GameInfo _gameInfo;
        #endregion
    }
}
