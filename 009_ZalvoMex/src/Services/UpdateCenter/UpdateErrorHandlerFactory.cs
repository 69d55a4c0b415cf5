using System;
using Formula.Updaters.Data;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services.Game;

namespace ZalvoMex.Services.UpdateCenter
{
    /// <summary>
    /// Makes the error handler of a failed update-center job: a file check whose files fail their
    /// hash gets the handler that removes the local files, any other error the update one.
    /// </summary>
    public class UpdateErrorHandlerFactory
    {
        private readonly Lazy<IGamePlayManager> _lazyGamePlayManager;

        public UpdateErrorHandlerFactory(Lazy<IGamePlayManager> lazyGamePlayManager)
        {
            _lazyGamePlayManager = lazyGamePlayManager;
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
