/*
 * Saves and loads the character kept for a game user as JSON in file storage, one entry per user
 * and build. GameUserProvider reads it back when it builds or refreshes a user. Both methods
 * finish synchronously and return completed tasks.
 */
using Newtonsoft.Json;

using ZalvoMex.Models.GameUsers;


using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data.Character;
using System.Threading.Tasks;
using Formula.Storage;

namespace ZalvoMex.Services
{
    public class GameCharacterManager : IGameCharacterManager
    {
        private readonly ILogHandler _logHandler;

        private readonly IFileStorageService _fileStorageService;

        public GameCharacterManager(ILogHandler logHandler, IFileStorageService fileStorageService)
        {
            _logHandler = logHandler;
            _fileStorageService = fileStorageService;
        }

        public Task SetGameCharacterToStorageAsync(GameUser gameUser, GameCharacterData gameCharacterData)
        {
            // Overwrites any earlier character for the same user and build.
            _fileStorageService.Set(GetKey(gameUser), JsonConvert.SerializeObject(gameCharacterData));
            return Task.CompletedTask;
        }

        /// <summary>
        /// Null when none was stored or it can't be read.
        /// </summary>
        public Task<GameCharacterData> GameCharacterFromStorageAsync(GameUser gameUser)
        {
            var json = _fileStorageService.Get(GetKey(gameUser));
            try
            {
                // Null or empty text gives null without parsing.
                return Task.FromResult(string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<GameCharacterData>(json));
            }
            catch (JsonException e)
            {
                // A broken entry is logged and left in storage; the next save replaces it.
                _logHandler.WriteError($"[GameCharacterManager] {GetKey(gameUser)}: {e.Message}");
                return Task.FromResult<GameCharacterData>(null);
            }
        }

        /// <summary>
        /// One character per user and build.
        /// </summary>
        private static string GetKey(GameUser gameUser) => $"GameCharacter_{gameUser.UserId}_{gameUser.BuildId}";
    }
}
