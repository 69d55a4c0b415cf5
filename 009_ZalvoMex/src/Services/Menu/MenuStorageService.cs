using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using Formula.Storage;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Formula.Data.Menu;
using System;
using System.Threading.Tasks;

namespace ZalvoMex.Services.Menu
{
    /// <summary>
    /// Stores menu expansion state and the open or closed state of the navigation bar in file
    /// storage.
    /// </summary>
    public class MenuStorageService : IMenuStorageService
    {
        /// <summary>
        /// File storage key of the menu state, one JSON object.
        /// </summary>
        private const string MenuStateKey = "MenuState";

        private const string GnbOpenedName = "GnbOpened";

        private const string NewPostReadTimeName = "NewPostReadTime.";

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

        public Task SaveMenuSubGroupExpansionAsync(MenuSubGroup menuSubGroup, bool isExpand) => Save(menuSubGroup.ToString(), isExpand);

        public Task<bool> LoadMenuSubGroupExpansionAsync(MenuSubGroup menuSubGroup) => Task.FromResult(Load(menuSubGroup.ToString(), false));

        public Task SaveGnbOpenedAsync(bool isOpened) => Save(GnbOpenedName, isOpened);

        public Task<bool> LoadGnbOpenedAsync() => Task.FromResult(Load(GnbOpenedName, false));

        public Task SaveNewPostReadTimeAsync(string menuId, DateTime readTime) => Save(NewPostReadTimeName + menuId, readTime);

        public Task<DateTime> LoadNewPostReadTimeAsync(string menuId) => Task.FromResult(Load(NewPostReadTimeName + menuId, DateTime.MinValue));

        private Task Save<T>(string name, T value)
        {
            lock (_fileStorageService)
            {
                var state = LoadState();
                state[name] = JToken.FromObject(value);
                _fileStorageService.Set(MenuStateKey, state.ToString(Formatting.None));
            }

            return Task.CompletedTask;
        }

        private T Load<T>(string name, T defaultValue)
        {
            lock (_fileStorageService)
            {
                var value = LoadState()[name];
                return value == null ? defaultValue : value.ToObject<T>();
            }
        }

        /// <summary>
        /// The stored state; an empty one when none is stored or it can't be read.
        /// </summary>
        private JObject LoadState()
        {
            var json = _fileStorageService.Get(MenuStateKey);
            try
            {
                return string.IsNullOrEmpty(json) ? new JObject() : JObject.Parse(json);
            }
            catch (JsonException e)
            {
                _logHandler.WriteError($"Menu state not readable: {e.Message}");
                return new JObject();
            }
        }
    }
}
