namespace ZalvoMex.Services
{
    using System.Linq;
    using System.Threading.Tasks;

    using Formula.Core;
    using Formula.Services.Log.Handlers;
    using Formula.Services.Platform.Data;
    using Formula.Storage;

    /// <summary>
    /// Decides whether the user is in an A/B test group, keeping results in file storage.
    /// </summary>
    public class AbTestService : IAbTestService
    {
        private readonly IFreeApiService _freeApiService;

        private readonly IFileStorageService _fileStorageService;

        private readonly ILogHandler _logHandler;

        public AbTestService(IFreeApiService freeApiService, IFileStorageService fileStorageService, ILogHandler logHandler)
        {
            _freeApiService = freeApiService;
            _fileStorageService = fileStorageService;
            _logHandler = logHandler;
        }

        /// <summary>
        /// The signed-in user is a tester of the feature when Compass lists it for the user; the
        /// answer is kept per user and feature, so Compass is asked once. No user is no tester.
        /// </summary>
        public async Task<bool> IsTesterAsync(CompassUserFeatureId compassUserFeatureId)
        {
            var userId = UserContext.MainUser?.Info.UserId;
            if (userId == null)
                return false;

            var key = $"AbTest_{userId}_{compassUserFeatureId}";
            if (bool.TryParse(_fileStorageService.Get(key), out var isTester))
                return isTester;

            isTester = (await _freeApiService.GetCompassUserFeaturesAsync(userId).ConfigureAwait(false)).Any(x => x.FeatureId == compassUserFeatureId.ToString());
            _fileStorageService.Set(key, isTester.ToString());
            _logHandler.Debug($"[AbTestService] {compassUserFeatureId}: {isTester}");
            return isTester;
        }
    }
}
