/*
 * A GameUpdater variant that checks game files. It keeps the base update flow and overrides only
 * the status shown while it works, the log keys, the error mapper and the call that starts the
 * job. The job reports CheckingFiles and begins by calling CheckFiles on the updater.
 */
using System;
using Formula.Core;
using Formula.Core.Handlers;
using Formula.Updaters;
using ZalvoMex.Handlers;
using ZalvoMex.Services.UpdateCenter;
using Formula.Core.Extensions;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models;
using Formula.Services.Log.Models.Logis;
using Formula.Services.Log.Models.Logis.Params;
using ZalvoMex.Helpers;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Models.Install;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Install;
using ZalvoMex.Services.UpdateSystem;
using UpdateProgressInfo = Formula.Updaters.Data.UpdateProgressInfo;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// GameUpdater subclass that checks game files. Its errors are mapped through _errorMapper.
    /// </summary>
    public class GameFileInspector : GameUpdater
    {
        private StringProps _commonProps;
        private GameUpdateParams _gameUpdateParams;
        private readonly Helpers.ErrorMapperBase _errorMapper;

        public GameFileInspector(IUpdaterManager updaterManager, ILogHandler logHandler, ICorePropertyHandler corePropertyHandler, Lazy<IGameChecker> gameChecker,
            Lazy<ILogDHandler> logDHandler, Lazy<IUpdateCenterContextSupplier> updateCenterContextSupplier)
            : base(updaterManager, logHandler, corePropertyHandler, gameChecker, logDHandler, updateCenterContextSupplier)
        {
            // Created once per inspector and returned by ErrorMapper, so every error of this job
            // goes through the update error mapper.
            _errorMapper = new GameUpdateErrorMapper();
        }

        protected override Helpers.ErrorMapperBase ErrorMapper => _errorMapper;

        protected override GameServiceStatus WorkingStatus => GameServiceStatus.CheckingFiles;

        /// <summary>
        /// Start and completion are logged under the recovery keys, while errors share the update
        /// error key with ordinary updates.
        /// </summary>
        protected override (LogisLogKeys Started, LogisLogKeys Completed, LogisLogKeys Error) LogKeys =>
            (LogisLogKeys.RecoveryGameStarted, LogisLogKeys.RecoveryGameCompleted, LogisLogKeys.UpdateGameErrorOccurred);

        /// <summary>
        /// Checks every file and downloads those that differ.
        /// </summary>
        protected override bool StartJob(IUpdater updater, GameUpdateContext context) => updater.CheckFiles();
    }
}
