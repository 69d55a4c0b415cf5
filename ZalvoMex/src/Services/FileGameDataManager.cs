/*
 * Implements the partner game data interface from one local JSON file named after a game id. Every
 * request is answered from that single response, which is read on first need and kept until
 * Dispose clears it; the next request then reads the file again. A missing file gives Failure
 * results rather than exceptions, and build state and tooltip are always Failure.
 */
namespace ZalvoMex.Services
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;

    using Formula.Data.Game;
    using Formula.Domain;
    using Formula.Services.Platform.Data.PurpleConsole.KeySets;

    using Formula.Services.Platform.Data.PurpleConsole.Response;

    using Newtonsoft.Json;

    using ZalvoMex.Common.Shared;

    /// <summary>
    /// Serves game data from a local JSON file named Game_{id}.json; access to the cached response
    /// is locked.
    /// </summary>
    public sealed class FileGameDataManager : IPartnersGameDataManager, IDisposable
    {
        private const string GameResponseFileNameFormat = "Game_{0}.json";

        private readonly FileConfigReader _fileConfigReader;

        private readonly string _gameResponseFilePath;

        private readonly object _syncRoot = new object();

        private GameResponse _gameResponse;

        public FileGameDataManager(FileConfigReader fileConfigReader, string gameId)
        {
            _fileConfigReader = fileConfigReader;
            // For example, game id abc reads Game_abc.json, a relative name resolved by the file
            // config reader.
            _gameResponseFilePath = string.Format(GameResponseFileNameFormat, gameId);
        }

        /// <summary>
        /// The list is the file's one game; there is no cache and nothing to wait for.
        /// </summary>
        public Task<ApiResponseResult<IEnumerable<GameResponse>>> GetAllGameListAsync(string country, AppLanguage appLanguage, PartnersDataCachePolicy cachePolicy = PartnersDataCachePolicy.FallbackOnFailure, int? timeoutSeconds = null)
        {
            var gameResponse = GetGameResponse();
            // Country, language, cache policy and timeout are ignored; success gives a list of one
            // game.
            return Task.FromResult(gameResponse == null
                                       ? new ApiResponseResult<IEnumerable<GameResponse>>(ApiResponseStatus.Failure, null)
                                       : new ApiResponseResult<IEnumerable<GameResponse>>(ApiResponseStatus.Success, new[] { gameResponse }));
        }

        /// <summary>
        /// Metadata is the same one-game list.
        /// </summary>
        public Task<ApiResponseResult<IEnumerable<GameResponse>>> GetAllGameMetadataListAsync(string country, AppLanguage appLanguage) => GetAllGameListAsync(country, appLanguage);

        public Task<ApiResponseResult<GameResponse>> GetGameInfoAsync(string gameCode, string country, AppLanguage appLanguage, PartnersDataCachePolicy cachePolicy = PartnersDataCachePolicy.FallbackOnFailure, int? timeoutSeconds = null)
        {
            var gameResponse = GetGameResponse();
            // Success only when the file's game code equals the requested code exactly, by ordinal
            // and case-sensitive comparison; a missing file compares null with the code.
            return Task.FromResult(gameResponse?.GameCode == gameCode
                                       ? new ApiResponseResult<GameResponse>(ApiResponseStatus.Success, gameResponse)
                                       : new ApiResponseResult<GameResponse>(ApiResponseStatus.Failure, null));
        }

        /// <summary>
        /// The file holds no build state or tooltip.
        /// </summary>
        public Task<ApiResponseResult<GameBuildStateOperator>> GetBuildStateAsync(BuildId buildId, string country, AppLanguage appLanguage) =>
            Task.FromResult(new ApiResponseResult<GameBuildStateOperator>(ApiResponseStatus.Failure, null));

        public Task<ApiResponseResult<GameBuildTooltipOperator>> GetBuildTooltipAsync(BuildId buildId, string country, AppLanguage appLanguage) =>
            Task.FromResult(new ApiResponseResult<GameBuildTooltipOperator>(ApiResponseStatus.Failure, null));

        public void Dispose()
        {
            lock (_syncRoot)
            {
                // Only the cached response is dropped; the instance stays usable and reads the
                // file again when next asked.
                _gameResponse = null;
            }
        }

        /// <summary>
        /// The file is read once; null while it is missing.
        /// </summary>
        private GameResponse GetGameResponse()
        {
            // The read happens inside the lock, so concurrent first calls read the file once.
            lock (_syncRoot)
            {
                try
                {
                    // A missing file is not cached, so each call tries again. Only
                    // FileNotFoundException becomes null; other exceptions from the read reach the
                    // caller.
                    return _gameResponse ?? (_gameResponse = _fileConfigReader.Read<GameResponse>(_gameResponseFilePath));
                }
                catch (FileNotFoundException)
                {
                    return null;
                }
            }
        }
    }
}
