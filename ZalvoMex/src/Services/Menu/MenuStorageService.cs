/*
 * Keeps menu UI state as JSON text under string keys in file storage: sub-group expansion, whether
 * the navigation bar is open, and when posts under a menu were last read. Saves write at once and
 * return a completed task. Loads read the key, parse it, and fall back to false or
 * DateTime.MinValue when the key is missing, empty or fails to parse as JSON. Parse errors are
 * logged.
 */
using System;
using System.Threading.Tasks;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using Formula.Storage;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Formula.Data.Menu;

namespace ZalvoMex.Services.Menu
{
    /// <summary>
    /// Stores menu expansion state and the open or closed state of the navigation bar in file
    /// storage.
    /// </summary>
    public class MenuStorageService : IMenuStorageService
    {
        /// <summary>
        /// Data is stored as JSON through this service.
        /// </summary>
        private readonly IFileStorageService _fileStorageService;
        private readonly ILogHandler _logHandler;

        public MenuStorageService(IFileStorageService fileStorageService, ILogHandler logHandler)
        {
            _fileStorageService = fileStorageService;
            _logHandler = logHandler;
        }

        /// <summary>
        /// The key carries the enum value's name, so each sub-group has its own entry under
        /// "MenuSubGroupExpansion_" followed by that name.
        /// </summary>
        public Task SaveMenuSubGroupExpansionAsync(MenuSubGroup menuSubGroup, bool isExpand) => SaveAsync($"MenuSubGroupExpansion_{menuSubGroup}", isExpand);

        public Task<bool> LoadMenuSubGroupExpansionAsync(MenuSubGroup menuSubGroup) => LoadAsync($"MenuSubGroupExpansion_{menuSubGroup}");

        public Task SaveGnbOpenedAsync(bool isOpened) => SaveAsync("GnbOpened", isOpened);

        public Task<bool> LoadGnbOpenedAsync() => LoadAsync("GnbOpened");

        public Task SaveNewPostReadTimeAsync(string menuId, DateTime readTime)
        {
            // Json.NET writes the DateTime as a quoted ISO 8601 string, which
            // LoadNewPostReadTimeAsync reads back.
            _fileStorageService.Set($"NewPostReadTime_{menuId}", JsonConvert.SerializeObject(readTime));
            return Task.CompletedTask;
        }

        /// <summary>
        /// A time never saved, or not readable, is the earliest.
        /// </summary>
        public Task<DateTime> LoadNewPostReadTimeAsync(string menuId)
        {
            var json = _fileStorageService.Get($"NewPostReadTime_{menuId}");
            try
            {
                // MinValue makes every post count as newer than the last read.
                return Task.FromResult(string.IsNullOrEmpty(json) ? DateTime.MinValue : JsonConvert.DeserializeObject<DateTime>(json));
            }
            catch (JsonException e)
            {
                _logHandler.WriteError($"[MenuStorageService] {menuId}: {e.Message}");
                return Task.FromResult(DateTime.MinValue);
            }
        }

        private Task SaveAsync(string key, bool value)
        {
            // Stored as the JSON literal true or false.
            _fileStorageService.Set(key, JsonConvert.SerializeObject(value));
            return Task.CompletedTask;
        }

        /// <summary>
        /// A state never saved, or not readable, is false.
        /// </summary>
        private Task<bool> LoadAsync(string key)
        {
            var json = _fileStorageService.Get(key);
            try
            {
                // "true" parses to true; a missing or empty key gives false without parsing.
                return Task.FromResult(!string.IsNullOrEmpty(json) && JToken.Parse(json).Value<bool>());
            }
            catch (JsonException e)
            {
                _logHandler.WriteError($"[MenuStorageService] {key}: {e.Message}");
                return Task.FromResult(false);
            }
        }
    }
}
