using Formula.Services.Log.Models.Logis;

namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Sends the program's typed log payloads to the log server.
    /// </summary>
    public interface ILogDHandler
    {
        void WriteLog(ILogisLogPayload payload);
    }
}
