using System;
using Formula.Updaters.Data;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Modules;
using Formula.Data.Modules;

namespace ZalvoMex.Services.UpdateCenter
{
    /// <summary>
    /// Makes the error handler of a failed update-center job: a file check whose files fail their
    /// hash gets the handler that removes the local files, any other error the update one.
    /// </summary>
    public class UpdateErrorHandlerFactory
    {
        private readonly Lazy<IGamePlayManager> _lazyGamePlayManager;
        private readonly Lazy<ModuleUpdateHandlerManager> _lazyModuleUpdateHandlerManager;

        public UpdateErrorHandlerFactory(Lazy<IGamePlayManager> lazyGamePlayManager, Lazy<ModuleUpdateHandlerManager> lazyModuleUpdateHandlerManager)
        {
            _lazyGamePlayManager = lazyGamePlayManager;
            _lazyModuleUpdateHandlerManager = lazyModuleUpdateHandlerManager;
        }

        /// <summary>
        /// A module's error is retried through the module's update handler.
        /// </summary>
        public IUpdateErrorHandler Create(ModulePods modulePod, UpdateMode updateMode, UpdateError updateError)
        {
            return new ModuleUpdateErrorHandler(updateError, _lazyModuleUpdateHandlerManager.Value.Get(modulePod), updateMode);
        }

        public IUpdateErrorHandler Create(string userId, string gameId, UpdateMode updateMode, UpdateError updateError)
        {
            var isNetworkError = updateError == UpdateError.ConnectionFailed || updateError == UpdateError.DownloadFailed;
            if (updateMode == UpdateMode.CheckFiles && updateError == UpdateError.FileHashMismatch)
            {
                return new GameCheckFilesErrorHandler(userId, gameId, isNetworkError, _lazyGamePlayManager.Value);
            }

            return new GameUpdateErrorHandler(userId, gameId, isNetworkError, _lazyGamePlayManager.Value);
        }
    }
}
