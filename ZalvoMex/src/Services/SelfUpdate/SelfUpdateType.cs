namespace ZalvoMex.Services.SelfUpdate
{
    /// <summary>
    /// Supported Purple update values.
    /// </summary>
    public enum SelfUpdateType
    {
        /// <summary>
        /// Undefined.
        /// </summary>
        None,

        /// <summary>
        /// Major update.
        /// </summary>
        Major,

        /// <summary>
        /// Minor update.
        /// </summary>
        Minor
    }
}
