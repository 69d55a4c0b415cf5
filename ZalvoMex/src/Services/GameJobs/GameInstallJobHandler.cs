/*
 * Handles the callbacks of an install job. The base class turns progress, state changes,
 * completion and errors into the given async actions, with the mode fixed to SilentDownloadInstall
 * and the request type to InstallUpdate. When the install succeeds, the optional factory receives
 * a job result and builds the job to run next.
 */
using Formula.Core;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Install.Executor;
using Formula.Services.Log.Handlers;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.UpdateCenter;
using ZalvoMex.Services.UpdateSystem;
using System;
using System.Threading.Tasks;
using Formula.States.Configuration;
using ZalvoMex.Models;
using ZalvoMex.Models.Install;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Job handler for installs. _nextJobFactory builds the job that follows from the result.
    /// </summary>
    public class GameInstallJobHandler : GameJobHandler<GameStateProgress, GameInstallResult>
    {
        /// <summary>
        /// Takes the finished install's GameJobResult and returns the builder of the next job.
        /// </summary>
        private readonly Func<GameJobResult, Task<IStateJobBuilder<GameStateProgress, GameStateResult>>> _nextJobFactory;
        private readonly GameInstallerType _gameInstallerType;
        private readonly GameInstallationOptions _gameInstallationOptions;

        /// <summary>
        /// nextJobFactory may be null: then nothing follows the install.
        /// </summary>
        public GameInstallJobHandler(GameInfo gameInfo, GameInstallerType gameInstallerType, GameInstallationOptions gameInstallationOptions,
            Func<GameJobProgress, Task> progressAction, Func<GameJobState, Task> changeAction,
            Func<GameJobResult, Task> completedAction, Func<GameJobResult, Task> errorAction,
            Func<GameJobResult, Task<IStateJobBuilder<GameStateProgress, GameStateResult>>> nextJobFactory = null)
            : base(gameInfo, UpdateMode.SilentDownloadInstall, UpdateRequestType.InstallUpdate, progressAction, changeAction, completedAction, errorAction)
        {
            _gameInstallerType = gameInstallerType;
            _gameInstallationOptions = gameInstallationOptions;
            _nextJobFactory = nextJobFactory;
        }

        public GameInstallationOptions GameInstallationOptions => _gameInstallationOptions;

        /// <summary>
        /// A successful install hands its result to the next job's factory.
        /// </summary>
        public override async Task<IStateJobBuilder<Formula.States.Data.StateProgress, Formula.States.Data.StateResult>> GetNextJobAsync(GameInstallResult result)
        {
            // An unsuccessful install, or a handler built without a factory, returns null, the
            // same value the base GetNextJobAsync gives, so no job follows.
            if (!result.IsSuccess || _nextJobFactory == null)
            {
                return null;
            }

            // CreateJobResult wraps the install result with this job's id and last reported
            // status, so the factory can reach the install options through GameStateResult.
            return await _nextJobFactory(CreateJobResult(result)).ConfigureAwait(false);
        }
    }
}
