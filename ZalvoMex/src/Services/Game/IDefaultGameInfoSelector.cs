/*
 * Contract for picking the build a game group starts on.
 */
using Formula.Data.Game;

namespace ZalvoMex.Services.Game
{
    public interface IDefaultGameInfoSelector
    {
        GameInfo GetDefaultGameInfo(GameGroupInfo gameGroupInfo);
    }
}
