/*
 * Contract for a build's client path and for filling its install and language-pack info.
 */
using Formula.Data.Game;
using System.Threading.Tasks;

namespace ZalvoMex.Services.Game
{
    public interface IGameInfoService
    {
        string GetGameClientPath(GameInfo gameInfo, string exeFileName);
        Task UpdateGameInfoAsync(GameInfo gameInfo);
        void SetGameInstallInfo(GameInfo gameInfo);
        void SetGameLanguagePakInfo(GameInfo gameInfo);
    }
}
