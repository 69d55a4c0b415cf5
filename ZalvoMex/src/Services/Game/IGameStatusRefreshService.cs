/*
 * Refreshes the status of every game; the cancellation token is optional and nullable.
 */
using System.Threading;
using System.Threading.Tasks;

namespace ZalvoMex.Services.Game
{
    public interface IGameStatusRefreshService
    {
        Task RefreshGameStatusAllAsync(CancellationToken? cancellationToken = null);
    }
}
