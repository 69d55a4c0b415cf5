/*
 * Update error handler for one game. It is built from a user id, a game id, a network-error flag
 * and the game play manager, each kept readonly. It also has a dimming service field that is not
 * readonly and that the constructor does not set.
 */
using Formula.Infrastructure.ApplicationInsights;
using ZalvoMex.Handlers;
using ZalvoMex.Messages;
using ZalvoMex.Models;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Game;
using ZalvoMex.ViewModels;
using Splat;

namespace ZalvoMex.Services.UpdateCenter
{
    /// <summary>
    /// 업데이트센터에서 발생한 에러를 관리합니다.
    /// </summary>
    public class GameUpdateErrorHandler : IUpdateErrorHandler
    {
        private readonly string _gameId;

        private readonly IGamePlayManager _gamePlayManager;

        private readonly bool _isNetworkError;

        private readonly string _userId;
        private IDimmingNativeService _dimmingNativeService;

        public GameUpdateErrorHandler(string userId, string gameId, bool isNetworkError, IGamePlayManager gamePlayManager)
        {
            _userId = userId;
            _gameId = gameId;
            _isNetworkError = isNetworkError;
            _gamePlayManager = gamePlayManager;
        }
    }
}
