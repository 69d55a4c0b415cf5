/*
 * Manager of update status contexts keyed by build id. It also attaches or resets a build's game
 * service status and lists all contexts for a game id.
 */
using Formula.Data.Game;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Services.Game;
using System.Collections.Generic;

namespace ZalvoMex.Services
{
    public interface IProgressContextManager : IExtendedManager<BuildId, IUpdateStatusContext>
    {
        void SetGameServiceStatusInfo(BuildId buildId, GameServiceStatusInfo statusInfo);

        void ResetGameServiceStatusInfo(BuildId buildId);

        IEnumerable<IUpdateStatusContext> GetAllByGameId(string gameId);
    }
}
