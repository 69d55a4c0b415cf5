/*
 * Wraps the single AppsFlyer handler it is given at construction.
 */
namespace ZalvoMex.Handlers
{
    public partial class AppsFlyerHandlerManager : IAppsFlyerHandlerManager
    {
        private IAppsFlyerHandler _appsFlyerHandler;

        public AppsFlyerHandlerManager(IAppsFlyerHandler appsFlyerHandler)
        {
            _appsFlyerHandler = appsFlyerHandler;
        }
    }
}
