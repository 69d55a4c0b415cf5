using System;
using Formula.Services.Platform.Data;

namespace Formula.Services.Platform.Exceptions
{
    /// <summary>
    /// An exception made from the error of a platform call.
    /// </summary>
    public abstract class ApiExceptionBase : Exception
    {
        protected ApiExceptionBase()
        {
        }

        protected ApiExceptionBase(ErrorResultContext errorContext, Exception innerException)
            : base(null, innerException)
        {
            ErrorContext = errorContext;
        }

        public ErrorResultContext ErrorContext { get; set; }

        public override string Message => $"{ErrorContext?.Path}: {ErrorContext?.StatusCode} {ErrorContext?.Code} {ErrorContext?.Message}";
    }
}
