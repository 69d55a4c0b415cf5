/*
 * Disposable source of partner game data. Every call is keyed by country and app language and
 * answered as an ApiResponseResult: the full game list, its metadata, one game by code, and a
 * build's state or tooltip by build id. The list and single-game calls also take a cache policy
 * that defaults to FallbackOnFailure, and an optional timeout in seconds that stays null unless
 * given.
 */
using Formula.Data.Game;
using Formula.Domain;
using Formula.Services.Platform.Data.PurpleConsole.KeySets;
using Formula.Services.Platform.Data.PurpleConsole.Response;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalvoMex.Services
{
    public interface IPartnersGameDataManager : IDisposable
    {
        Task<ApiResponseResult<IEnumerable<GameResponse>>> GetAllGameListAsync(string country, AppLanguage appLanguage, PartnersDataCachePolicy cachePolicy = PartnersDataCachePolicy.FallbackOnFailure, int? timeoutSeconds = null);

        Task<ApiResponseResult<IEnumerable<GameResponse>>> GetAllGameMetadataListAsync(string country, AppLanguage appLanguage);

        Task<ApiResponseResult<GameResponse>> GetGameInfoAsync(string gameCode, string country, AppLanguage appLanguage, PartnersDataCachePolicy cachePolicy = PartnersDataCachePolicy.FallbackOnFailure, int? timeoutSeconds = null);

        Task<ApiResponseResult<GameBuildStateOperator>> GetBuildStateAsync(BuildId buildId, string country, AppLanguage appLanguage);

        Task<ApiResponseResult<GameBuildTooltipOperator>> GetBuildTooltipAsync(BuildId buildId, string country, AppLanguage appLanguage);
    }
}
