using System.Threading.Tasks;
using Formula.Services.Platform.Data.PurpleConsole.KeySets;
using Formula.Services.Platform.Data.PurpleConsole.Response;

namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Purple Console API over the API gate.
    /// </summary>
    public class PurpleConsoleApiService : IPurpleConsoleApiService
    {
        private readonly ApiGate _apiGate;

        public PurpleConsoleApiService(ApiGate apiGate)
        {
            _apiGate = apiGate;
        }

        public Task<GameResponse[]> GetGamesAsync(string country, string language) => _apiGate.GetGamesAsync(country, language);

        public Task<GameResponse> GetGameAsync(string gameCode, string country, string language) => _apiGate.GetGameAsync(gameCode, country, language);

        public Task<GameBuildStateOperator> GetBuildStateAsync(string buildId, string country, string language) => _apiGate.GetBuildStateAsync(buildId, country, language);

        public Task<GameBuildTooltipOperator> GetBuildTooltipAsync(string buildId, string country, string language) => _apiGate.GetBuildTooltipAsync(buildId, country, language);

        public Task<string[]> GetReservedInstallationGamesAsync() => _apiGate.GetReservedInstallationGamesAsync();

        public Task<ReservedInstallationGameInfo> GetReservedInstallationGameInfoAsync(string appGroupCode) => _apiGate.GetReservedInstallationGameInfoAsync(appGroupCode);

        public Task<bool> ReserveInstallationAsync(string appGroupCode) => _apiGate.ReserveInstallationAsync(appGroupCode);

        public Task SetReservedInstallationCompletedAsync(string appGroupCode) => _apiGate.SetReservedInstallationCompletedAsync(appGroupCode);
    }
}
