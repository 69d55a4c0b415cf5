/*
 * Exception type for STOMP failures; Connection hands it to ErrorRecieved handlers through events
 * instead of throwing it to callers.
 */
using System;

namespace CalteVik.Stomp
{
    /// <summary>
    /// Exception:Stomp
    /// </summary>
    /// <inheritdoc />
    public class StompException : Exception
    {
        public StompException(string message) : base(message)
        {
        }

        public StompException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
