using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Services.Platform.Data;
using ZalvoMex.Services;

namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Reads the maintenance of games and the launcher's purple data from the purple data of each
    /// app's configuration, which the platform serves without a session.
    /// </summary>
    public class MaintenanceHandler : IMaintenanceHandler
    {
        private readonly IFreeApiService _freeApiService;

        /// <summary>
        /// The launcher's own app id.
        /// </summary>
        private readonly string _purpleAppId;

        public MaintenanceHandler(IFreeApiService freeApiService, string purpleAppId)
        {
            _freeApiService = freeApiService;
            _purpleAppId = purpleAppId;
        }

        public async Task<bool> IsMaintenanceAsync(GameInfo gameInfo)
        {
            return (await _freeApiService.GetAppConfigPurpleDataAsync(gameInfo.AppId).ConfigureAwait(false))?.IsMaintenance == true;
        }

        public Task<AppConfigPurpleDataResult> GetPurpleMaintenanceAsync() => _freeApiService.GetAppConfigPurpleDataAsync(_purpleAppId);
    }
}
