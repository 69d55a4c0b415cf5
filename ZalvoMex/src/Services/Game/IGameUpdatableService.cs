using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Data.GameServices;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Finds the games that need an update and their checkable status.
    /// </summary>
    public interface IGameUpdatableService
    {
        /// <summary>
        /// 업데이트 대상 게임 정보 목록
        /// </summary>
        GameInfo[] GetUpdateRequiredGameInfos();


        Task<GameServiceStatus> GetGameCheckableStatusAsync(GameInfo gameInfo);
    }
}
