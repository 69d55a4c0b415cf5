using System.Threading;
using System.Threading.Tasks;
using ZalvoMex.Infrastructure.IPC;

namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Handles the commands that IpcService's server reads from the pipe.
    /// </summary>
    public interface IIpcCommandHandler
    {
        /// <summary>
        /// True when the command was handled; the sender gets the answer.
        /// </summary>
        Task<bool> HandleAsync(IpcCommand command, CancellationToken cancellationToken);
    }
}
