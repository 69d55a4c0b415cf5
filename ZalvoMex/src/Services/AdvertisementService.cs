/*
 * Fetches the advertisement popup from the platform's content service. When it has items and the
 * user has not hidden it for today, it opens the popup by passing a new view model to an opener
 * registered in Splat's locator.
 */
namespace ZalvoMex.Services
{
    using System;
    using System.Threading.Tasks;
    using System.Windows.Threading;

    using Formula.Data.Game;
    using Formula.Services.Log.Handlers;
    using Formula.Services.Platform.Data.Contents;
    using Formula.Services.Platform.Data.PurpleConsole.Response;
    using Formula.Storage;
    using Formula.Utilities;

    using Splat;

    using ZalvoMex.Handlers;
    using ZalvoMex.Managers;
    using ZalvoMex.Services.Game;
    using ZalvoMex.Services.WebService;
    using ZalvoMex.ViewModels;

    public class AdvertisementService : IAdvertisementService
    {
        private readonly IFileStorageService _fileStorageService;

        private readonly IGameInfoManager _gameInfoManager;

        private readonly object _lock = new object();

        private readonly ILogHandler _logHandler;

        private readonly IAppServiceContainer _appServiceContainer;

        public AdvertisementService(IFileStorageService fileStorageService, IGameInfoManager gameInfoManager, ILogHandler logHandler, IAppServiceContainer appServiceContainer)
        {
            _fileStorageService = fileStorageService;
            _gameInfoManager = gameInfoManager;
            _logHandler = logHandler;
            _appServiceContainer = appServiceContainer;
        }

        /// <summary>
        /// The platform's advertisement popup is shown when it holds advertisements and the user has not chosen
        /// today to hide it. Its window is opened by the view side's opener of the popup's view model. Without the
        /// platform's answer there is no popup.
        /// </summary>
        public async Task ShowWhenAvailableAsync()
        {
            AdvertisementInfo advertisementInfo;
            try
            {
                // Awaited without ConfigureAwait(false), so on a thread with a synchronization
                // context the rest of the method, including the opener call, resumes there.
                advertisementInfo = await _appServiceContainer.PurpleConsoleContentService.GetAdvertisementPopupAsync();
            }
            catch (Exception e)
            {
                // Any failure of the fetch is logged and ends the call with no popup.
                _logHandler.WriteError($"[{nameof(AdvertisementService)}] no advertisement popup: {e.Message}");
                return;
            }

            // Null info, null items or an empty array all end the call here.
            if (!(advertisementInfo?.Items?.Length > 0))
                return;

            // The lock makes concurrent calls check the hide-for-today choice and open the popup
            // one at a time.
            lock (_lock)
            {
                if (AdvertisementViewModel.IsIgnoredToday(_fileStorageService))
                    return;

                _logHandler.Debug($"[{nameof(AdvertisementService)}] shows {advertisementInfo.Items.Length} advertisements.");
                // An Action<AdvertisementViewModel> must be registered in the locator. The view
                // model's other services are also looked up there at this point rather than
                // injected.
                Locator.Current.GetService<Action<AdvertisementViewModel>>()(new AdvertisementViewModel(
                    Locator.Current.GetService<ILogHandlerProvider>(), _fileStorageService, Locator.Current.GetService<IGameUserContext>(),
                    Locator.Current.GetService<ILogDHandler>(), Locator.Current.GetService<AppManager>(),
                    Locator.Current.GetService<IWebContentsController>(), advertisementInfo));
            }
        }
    }
}
