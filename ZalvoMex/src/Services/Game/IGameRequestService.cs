/*
 * Contract for passing game requests to the per-group chain; requests are held until Start, and
 * those chained before a Stop are not applied.
 */
using ZalvoMex.Models;

namespace ZalvoMex.Services.Game
{
    public interface IGameRequestService
    {
        void Request(IGameRequest request);
        void Start();
        void Stop();
    }
}
