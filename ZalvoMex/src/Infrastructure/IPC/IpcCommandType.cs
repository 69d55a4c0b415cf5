/*
 * Numbers the IPC commands: None is 0 and Activate is 101.
 */
using ZalvoMex.Infrastructure;

namespace ZalvoMex.Infrastructure.IPC
{
    public enum IpcCommandType
    {
        None = 0,
        Activate = 101,
    }
}
