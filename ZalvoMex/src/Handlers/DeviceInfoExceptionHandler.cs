using System;
using Formula.Core.Handlers;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Device information that can't be read is left out of the record; the failure goes to the log.
    /// </summary>
    public class DeviceInfoExceptionHandler : IDeviceInfoExceptionHandler
    {
        private readonly ILogHandler _logHandler;

        public DeviceInfoExceptionHandler(ILogHandler logHandler)
        {
            _logHandler = logHandler;
        }

        public void Handle(Exception exception) => _logHandler.WriteError($"[{nameof(DeviceInfoExceptionHandler)}] {exception.Message}");
    }
}
