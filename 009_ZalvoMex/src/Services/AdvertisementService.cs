namespace ZalvoMex.Services
{
    using System.Windows.Threading;

    using Formula.Data.Game;
    using Formula.Services.Log.Logging;
    using Formula.Services.Log.Handlers;
    using Formula.Services.Platform.Data.PurpleConsole.Response;
    using Formula.Storage;

    using ZalvoMex.Managers;
    using ZalvoMex.Services.WebService;

    /// <summary>
    /// Shows advertisements when conditions allow; the lock serialises display decisions.
    /// </summary>
    public class AdvertisementService : IAdvertisementService
    {
        private readonly IFileStorageService _fileStorageService;

        private readonly IGameInfoManager _gameInfoManager;

        private readonly object _lock = new object();

        private readonly ILogHandler _logHandler;

        private readonly IAppServiceContainer _appServiceContainer;
    }
}
