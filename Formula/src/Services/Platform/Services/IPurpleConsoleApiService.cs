using System.Threading.Tasks;
using Formula.Services.Platform.Data.PurpleConsole.KeySets;
using Formula.Services.Platform.Data.PurpleConsole.Response;

namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Purple Console API.
    /// </summary>
    public interface IPurpleConsoleApiService
    {
        /// <summary>
        /// The game catalogue for the country, in the language.
        /// </summary>
        Task<GameResponse[]> GetGamesAsync(string country, string language);

        Task<GameResponse> GetGameAsync(string gameCode, string country, string language);

        Task<GameBuildStateOperator> GetBuildStateAsync(string buildId, string country, string language);

        Task<GameBuildTooltipOperator> GetBuildTooltipAsync(string buildId, string country, string language);

        /// <summary>
        /// App group codes of the games the user reserved for installation.
        /// </summary>
        Task<string[]> GetReservedInstallationGamesAsync();

        Task<ReservedInstallationGameInfo> GetReservedInstallationGameInfoAsync(string appGroupCode);

        Task<bool> ReserveInstallationAsync(string appGroupCode);

        Task SetReservedInstallationCompletedAsync(string appGroupCode);
    }
}
