/*
 * Exception for STOMP connection errors, refused logins and wrapped message parse errors raised
 * through LimeClient.
 */
using System;

namespace Formula.Services.Lime {
    public class LimeStompException : Exception {
        public LimeStompException(string message) : base(message) { }
        public LimeStompException(string message, Exception innerException) : base(message, innerException) { }
    }
}
