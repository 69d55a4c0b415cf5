/*
 * Carries one command between launcher instances over a named pipe: a command type, an argument
 * string and a payload string. Write puts them on the pipe as a 4-byte integer followed by two
 * length-prefixed UTF-8 strings. Read takes them off in the same order, so the two methods must
 * change together.
 */
using System.IO;
using System.IO.Pipes;
using System.Text;

namespace ZalvoMex.Infrastructure.IPC
{
    public sealed class IpcCommand
    {
        private readonly IpcCommandType _commandType = IpcCommandType.None;
        private readonly string _argument = null;
        private readonly string _payload = null;

        public IpcCommand(IpcCommandType commandType, string argument, string payload)
        {
            _commandType = commandType;
            _argument = argument;
            _payload = payload;
        }

        public IpcCommandType CommandType => _commandType;

        public string Argument => _argument;

        public string Payload => _payload;

        /// <summary>
        /// Reads a command that <see cref="Write"/> sent.
        /// </summary>
        public static IpcCommand Read(PipeStream pipe)
        {
            // leaveOpen is true, so disposing the reader keeps the pipe open for the answer byte.
            // The arguments are evaluated left to right, which matches the order Write used. A
            // null that was written comes back as an empty string.
            using (var reader = new BinaryReader(pipe, Encoding.UTF8, true))
                return new IpcCommand((IpcCommandType)reader.ReadInt32(), reader.ReadString(), reader.ReadString());
        }

        /// <summary>
        /// Writes the type as its number, then the argument and the payload (null as empty).
        /// </summary>
        public void Write(PipeStream pipe)
        {
            using (var writer = new BinaryWriter(pipe, Encoding.UTF8, true))
            {
                writer.Write((int)_commandType);
                writer.Write(_argument ?? string.Empty);
                writer.Write(_payload ?? string.Empty);
            }
        }
    }
}
