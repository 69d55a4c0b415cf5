/*
 * Contract of the disposable controller that keeps builds' progress contexts in step with play and
 * with the launcher's self-update.
 */
using Formula.Data.Game;
using System;
using System.Threading.Tasks;

namespace ZalvoMex.Services.Game
{
    public interface IGameContentsController : IDisposable
    {
        void Start();
        void Stop();
        Task UpdateGamePlayingStateAsync(BuildId buildId);
        IDisposable SubscribeRefreshDisableStatus(BuildId buildId);
        void InitializeProgressContext(IUpdateStatusContext updateStatusContext);
    }
}
