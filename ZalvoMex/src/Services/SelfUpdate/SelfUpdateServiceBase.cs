/*
 * Holds the checks shared by self-update services. HasMajorUpdateAsync compares the server's major
 * version with the running assembly's, and NeedsUpdateAsync asks whether the launcher's files are
 * out of date. Each records its answer in the self-update context, and both return false at once,
 * leaving the context unchanged, when the user's roles stop the self-update. The game info and the
 * current update service are kept for derived classes.
 */
using System.Threading.Tasks;
using Formula.Core;
using Formula.Core.Extensions;
using Formula.Core.Handlers;
using Formula.Data;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Data.Models;
using Formula.Domain;
using ZalvoMex.Services.UpdateSystem;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.SelfUpdate
{
    public abstract class SelfUpdateServiceBase
	{
        #region Private Fields
        private readonly SelfUpdateContext _selfUpdateContext;
        private readonly ILogHandler _logHandler;
        private readonly IRoleOptionProvider _roleOptionProvider;
        private readonly IUpdateInfoChecker _updateInfoChecker;
        private IPurpleUpdateService _purpleUpdateService;
        private Formula.Data.Game.GameInfo _gameInfo;
        #endregion

        protected SelfUpdateServiceBase(SelfUpdateContext selfUpdateContext, ILogHandler logHandler, IRoleOptionProvider roleOptionProvider, IUpdateInfoChecker updateInfoChecker,
            Formula.Data.Game.GameInfo gameInfo)
        {
            _selfUpdateContext = selfUpdateContext;
            _logHandler = logHandler;
            _roleOptionProvider = roleOptionProvider;
            _updateInfoChecker = updateInfoChecker;
            _gameInfo = gameInfo;
        }

        protected Formula.Data.Game.GameInfo GameInfo => _gameInfo;

        /// <summary>
        /// The update service that runs, or ran last; null before the first start.
        /// </summary>
        protected IPurpleUpdateService PurpleUpdateService
        {
            get => _purpleUpdateService;
            set => _purpleUpdateService = value;
        }

        /// <summary>
        /// Whether the server's full package has a newer major version than this launcher; never while
        /// the user's roles stop the self-update.
        /// </summary>
        public async Task<bool> HasMajorUpdateAsync()
        {
            if (IsSelfUpdateStoppedByRole())
            {
                // The context keeps its earlier flag here.
                return false;
            }

            var majorVersion = await _updateInfoChecker.GetPurpleMajorVersionAsync(_gameInfo.UpdateInfo).ConfigureAwait(false);
            // Example: server major 5 against assembly 4.x gives true, 4 gives false, and the
            // ConnectionFailed value always gives false. GetType() makes this the assembly of the
            // concrete class.
            var hasMajorUpdate = majorVersion != UpdateInfoChecker.ConnectionFailed && majorVersion > GetType().Assembly.GetName().Version.Major;
            // False is written too, so a later failed or negative check clears an earlier true.
            _selfUpdateContext.PurpleMajorUpdateContext.IsMajorUpdateAvailable = hasMajorUpdate;
            return hasMajorUpdate;
        }

        /// <summary>
        /// Whether the server has a newer version of the launcher's files; never while the user's
        /// roles stop the self-update.
        /// </summary>
        public async Task<bool> NeedsUpdateAsync()
        {
            if (IsSelfUpdateStoppedByRole())
            {
                return false;
            }

            var needsUpdate = await _updateInfoChecker.NeedsUpdateAsync(_gameInfo.UpdateInfo).ConfigureAwait(false);
            // Written on every check, like the major flag.
            _selfUpdateContext.IsLatestVersionAvailable = needsUpdate;
            return needsUpdate;
        }

        private bool IsSelfUpdateStoppedByRole()
        {
            if (!_roleOptionProvider.GetNoSelfUpdate())
            {
                return false;
            }

            // Logged on every check that the roles stop.
            _logHandler.Debug("[SelfUpdate] the user's roles stop the self-update");
            return true;
        }
    }
}
