namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Builds the props of the LogD entries.
    /// </summary>
    public interface ILogPropsBuildHandler
    {
    }
}
