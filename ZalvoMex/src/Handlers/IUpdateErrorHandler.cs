namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Keeps the last update error of a game or module so that the update can be retried.
    /// </summary>
    public interface IUpdateErrorHandler
    {
    }
}
