/*
 * Exposes the per-user API services that AppServiceContainer builds on Update and clears on
 * Cleanup; each service may be null while no gate is set.
 */
namespace ZalvoMex.Services
{
    using Formula.Services.Log.Handlers;
    using Formula.Services.Platform.Services;

    using ZalvoMex.Handlers;

    public interface IAppServiceContainer
    {
        IPurpleOnApiService PurpleOnApiService { get; }

        IMobilePushHandler MobilePushHandler { get; }

        IPurpleWorksApiService PurpleWorksApiService { get; }

        IPurpleConsoleContentService PurpleConsoleContentService { get; }

        IPartnersGameDataManager PartnersGameDataManager { get; }

        void Update(ApiGate apiGate, string userGuid);

        void Cleanup();

        // What MyGameService reads.
        IGameService GameService { get; }

        /// <summary>
        /// The log handler stays the same across Update and Cleanup, unlike the services above.
        /// </summary>
        ILogHandler LogHandler { get; }
    }
}
