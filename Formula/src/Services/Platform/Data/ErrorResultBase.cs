namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// Base of the platform results that carry an error.
    /// </summary>
    public abstract class ErrorResultBase
    {
        /// <summary>
        /// The error as a message for an exception.
        /// </summary>
        public abstract string ExceptionMessage { get; }
    }
}
