/*
 * Declares starting an update for a request type and cancelling it, both awaitable.
 */
using ZalvoMex.Models;
using System.Threading.Tasks;

namespace ZalvoMex.Services.SelfUpdate
{
    public interface IPurpleUpdateCenterManager
    {
        Task StartUpdateAsync(UpdateRequestType updateRequestType);
        Task CancelUpdateAsync();
    }
}
