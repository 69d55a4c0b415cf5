using System;

namespace Formula.Core.Handlers
{
    /// <summary>
    /// Handles failures met while reading device information.
    /// </summary>
    public interface IDeviceInfoExceptionHandler
    {
        void Handle(Exception exception);
    }
}
