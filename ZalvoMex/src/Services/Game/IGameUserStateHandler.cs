/*
 * Applies a service status to a game, or to one of its users, and sets a user's playing status.
 */
using Formula.Data.GameServices;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;

namespace ZalvoMex.Services.Game
{
    public interface IGameUserStateHandler
    {
        void SetGameServiceStatus(string gameId, GameServiceStatusInfo statusInfo, GameUser gameUser = null);
        void SetGameUserPlayingStatus(GameUser gameUser, GameServiceStatus gameServiceStatus);
    }
}
