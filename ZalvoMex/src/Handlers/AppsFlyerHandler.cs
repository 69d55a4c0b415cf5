// Stand-in for the AppsFlyer attribution service: it does nothing and sends nothing.
namespace ZalvoMex.Handlers
{
    /// <summary>
    /// The AppsFlyer handler of the program; attribution is not sent from this build.
    /// </summary>
    public class AppsFlyerHandler : IAppsFlyerHandler
    {
    }
}
