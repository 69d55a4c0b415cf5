namespace Formula.Services.Log.Handlers
{
    /// <summary>
    /// The program's logger.
    /// </summary>
    public interface ILogHandler
    {
        /// <summary>
        /// Writes a debug message.
        /// </summary>
        void Debug(string message);

        /// <summary>
        /// Writes an error message.
        /// </summary>
        void WriteError(string message);
    }
}
