/*
 * Carries an exception to ErrorReceived handlers. IsError defaults to true, and LimeClient passes
 * false for message parse failures.
 */
using System;

namespace Formula.Services.Lime {
    public class ExceptionEventArgs : EventArgs {
        public Exception Exception { get; }
        public bool IsError { get; }

        public ExceptionEventArgs(Exception exception, bool isError = true) {
            Exception = exception;
            IsError = isError;
        }
    }
}
