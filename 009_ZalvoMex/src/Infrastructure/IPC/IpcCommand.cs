using System.IO.Pipes;

namespace ZalvoMex.Infrastructure.IPC
{
    public sealed class IpcCommand
    {
        private readonly IpcCommandType _commandType = IpcCommandType.None;
        private readonly string _argument = null;
        private readonly string _payload = null;
    }
}
