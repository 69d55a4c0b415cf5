using System;
using Formula.Services.Platform.Data;

namespace Formula.Services.Platform.Exceptions
{
    /// <summary>
    /// A gate call that the platform answered with an error, or that got no answer; the inner exception is the
    /// transport error when there is one.
    /// </summary>
    public class GateException : ApiExceptionBase
    {
        public GateException()
        {
        }

        public GateException(ErrorResultContext errorContext, Exception innerException)
            : base(errorContext, innerException)
        {
        }
    }
}
