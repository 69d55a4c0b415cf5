/*
 * Update error handler for a file check of one game. It is built from a user id, a game id, a
 * network-error flag and the game play manager. The constructor stores each of these in a readonly
 * field, so a handler instance always stays tied to that one user, game and error kind.
 */
using Formula.Data.Models;
using Formula.Infrastructure.ApplicationInsights;
using Formula.Updaters;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services.Game;
using ZalvoMex.ViewModels;
using Splat;

namespace ZalvoMex.Services.UpdateCenter
{
    /// <summary>
    /// UpdateCenter에서 검사중 localFiles 삭제 필요한 오류
    /// </summary>
    public class GameCheckFilesErrorHandler : IUpdateErrorHandler
    {
        private readonly string _gameId;

        private readonly IGamePlayManager _gamePlayManager;

        private readonly bool _isNetworkError;

        private readonly string _userId;

        public GameCheckFilesErrorHandler(string userId, string gameId, bool isNetworkError, IGamePlayManager gamePlayManager)
        {
            _userId = userId;
            _gameId = gameId;
            _isNetworkError = isNetworkError;
            _gamePlayManager = gamePlayManager;
        }
    }
}
