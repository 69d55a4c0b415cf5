namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Sends attribution events to AppsFlyer.
    /// </summary>
    public interface IAppsFlyerHandler
    {
    }
}
