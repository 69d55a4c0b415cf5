/*
 * Exception for client-side failures; LimeClient uses it to wrap errors thrown while parsing an
 * incoming message.
 */
using System;

namespace Formula.Services.Lime {
    public class LimeClientException : Exception {
        public LimeClientException(string message) : base(message) { }
        public LimeClientException(string message, Exception innerException) : base(message, innerException) { }
    }
}
