namespace ZalvoMex.Handlers
{
    public partial class AppsFlyerHandlerManager : IAppsFlyerHandlerManager
    {
        private IAppsFlyerHandler _appsFlyerHandler;
    }
}
