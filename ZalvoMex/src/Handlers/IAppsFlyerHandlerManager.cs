namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Holds the AppsFlyer handler of the program.
    /// </summary>
    public interface IAppsFlyerHandlerManager
    {
    }
}
