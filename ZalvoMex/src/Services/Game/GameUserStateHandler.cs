/*
 * Writes a service status onto game users: either the one given, or every user entry of a game id
 * across all of its builds.
 */
using Formula.Data.Game;
using Formula.Data.GameServices;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Reports game state for the selected game user.
    /// </summary>
    public class GameUserStateHandler : IGameUserStateHandler
    {
        private readonly IGameUserContext _gameUserContext;

        public GameUserStateHandler(IGameUserContext gameUserContext)
        {
            _gameUserContext = gameUserContext;
        }

        public void SetGameServiceStatus(string gameId, GameServiceStatusInfo statusInfo, GameUser gameUser = null)
        {
            // Only the current status is used; the info's player status is ignored here.
            foreach (var user in gameUser == null ? _gameUserContext.GetGameUsersByGameId(gameId) : new[] { gameUser })
                user.ServiceStatus = statusInfo.CurrentGameServiceStatus;
        }

        /// <summary>
        /// Writes the user's ServiceStatus; GameStatusManager then copies the user's PlayingStatus
        /// into the build's context.
        /// </summary>
        public void SetGameUserPlayingStatus(GameUser gameUser, GameServiceStatus gameServiceStatus) => gameUser.ServiceStatus = gameServiceStatus;
    }
}
