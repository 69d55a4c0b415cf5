namespace ZalvoMex.Services
{
    using Formula.Core;
    using Formula.Services.Log.Handlers;
    using Formula.Services.Platform.Services;
    using Formula.View.Core;

    using Autofac;

    using ZalvoMex.Handlers;
    using ZalvoMex.Infrastructure;

    /// <summary>
    /// Builds the API services for the signed-in user; Update replaces them for a new gate and
    /// Cleanup drops them.
    /// </summary>
    public class AppServiceContainer : IAppServiceContainer
    {
        private readonly ILogHandler _logHandler;

        private readonly IActivationProcessor<ILogHandler> _logHandlerProcessor;

        private readonly IMapLoggerFactory _mapLoggerFactory;

        private readonly IMobilePushFactory _mobilePushFactory;

        private ApiGate _apiGate;

        private IPurpleOnApiService _purpleOnApiService;

        private IMobilePushHandler _mobilePushHandler;

        private IPurpleWorksApiService _purpleWorksApiService;

        private IPurpleConsoleContentService _purpleConsoleContentService;

        private IPartnersGameDataManager _partnersGameDataManager;
    }
}
