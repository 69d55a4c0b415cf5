/*
 * Asks whether one game or any game plays, or any updates.
 */
using System.Threading.Tasks;

namespace ZalvoMex.Services.Game
{
    public interface IGamePlayChecker
    {
        Task<bool> CheckPlayingAsync(string gameId);

        Task<bool> CheckAnyPlayingAsync();

        bool CheckAnyUpdating();
    }
}
