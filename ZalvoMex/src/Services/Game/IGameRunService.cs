using Formula.Data.Game;
using System;
using System.Threading.Tasks;

namespace ZalvoMex.Services.Game
{
    public interface IGameRunService
    {
        /// <summary>
        /// updateRequiredHandler is called with a message when an update must come before play.
        /// False when the game was not run.
        /// </summary>
        Task<bool> RunGameAsync(string userId, GameInfo gameInfo, bool isRemote, bool ignoreRunningProcess,
            Func<string, Task> updateRequiredHandler);
    }
}
