namespace ZalvoMex.Services
{
    using Formula.Core;
    using Formula.Services.Log.Handlers;
    using Formula.Services.Platform.Data;
    using Formula.Storage;
    using Formula.Storage.DbContexts;
    using Formula.Storage.Extensions;
    using Formula.Storage.Models;

    /// <summary>
    /// Decides whether the user is in an A/B test group, keeping results in file storage.
    /// </summary>
    public class AbTestService : IAbTestService
    {
        private readonly IFreeApiService _freeApiService;

        private readonly IFileStorageService _fileStorageService;

        private readonly ILogHandler _logHandler;
    }
}
