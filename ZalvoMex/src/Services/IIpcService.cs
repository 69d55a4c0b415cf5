/*
 * Starts and stops an IPC server and reports whether it runs.
 */
namespace ZalvoMex.Services
{
    public interface IIpcService
    {
        bool IsStarted { get; }

        void StartIpcServer();

        void StopIpcServer();
    }
}
