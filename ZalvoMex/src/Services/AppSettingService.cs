/*
 * Keeps one live object per setting name. The object is loaded from file storage as JSON on first
 * request, or mapped from the default when none can be read. Saving copies the given values onto
 * that live object with AutoMapper, so every holder of it sees the change, and then writes it back
 * as JSON under the same name.
 */
namespace ZalvoMex.Services
{
    using System.Collections.Concurrent;

    using AutoMapper;

    using Newtonsoft.Json;

    using Formula.Data.GameServices;
    using Formula.Services.Log.Handlers;
    using Formula.Storage;

    using ZalvoMex.Properties;
    using ZalvoMex.Infrastructure;
    using ZalvoMex.Models;
    using ZalvoMex.Core.Enums;
    using ZalvoMex.Extensions;

    public class AppSettingService
    {
        private readonly AppSettingMapping _appSettingMapping;

        private readonly ConcurrentDictionary<string, SettingObject> _currentSettings;

        private readonly IFileStorageService _fileStorageService;

        private readonly ILogHandler _logHandler;

        private readonly IMapper _mapper;

        public AppSettingService(AppSettingMapping appSettingMapping, IFileStorageService fileStorageService, ILogHandler logHandler, IMapper mapper)
        {
            _appSettingMapping = appSettingMapping;
            _currentSettings = new ConcurrentDictionary<string, SettingObject>();
            _fileStorageService = fileStorageService;
            _logHandler = logHandler;
            _mapper = mapper;
        }

        /// <summary>
        /// The current setting of the type, stored under the name (the type's name by default);
        /// read from storage the first time, else a copy of the type's default value.
        /// </summary>
        public T GetSetting<T>(string name = null)
            where T : SettingObject
        {
            // The key defaults to the type's name, so GetSetting<GeneralSetting>() reads and
            // caches the entry GeneralSetting. Under concurrent first calls, GetOrAdd may run Load
            // twice but keeps only one result.
            return (T)_currentSettings.GetOrAdd(name ?? typeof(T).Name, Load<T>);
        }

        /// <summary>
        /// Makes the setting the current one and writes it to storage.
        /// </summary>
        public void SaveSetting<T>(T setting, string name = null)
            where T : SettingObject
        {
            var current = GetSetting<T>(name);
            // Passing the live object itself skips the mapping.
            if (!ReferenceEquals(current, setting))
                _mapper.Map(setting, current);
            _fileStorageService.Set(name ?? typeof(T).Name, JsonConvert.SerializeObject(current));
        }

        private T Load<T>(string name)
            where T : SettingObject
        {
            try
            {
                var json = _fileStorageService.Get(name);
                // A missing entry, or JSON that reads as null, falls through to the default.
                var setting = json == null ? null : JsonConvert.DeserializeObject<T>(json);
                if (setting != null)
                    return setting;
            }
            catch (JsonException e)
            {
                // Only JSON errors are caught; a storage failure propagates.
                _logHandler.WriteError($"Setting {name} unreadable, default used: {e.Message}");
            }
            // Map<T> builds a new object, so later saves change that copy and not the default.
            return _mapper.Map<T>(_appSettingMapping.GetDefault(typeof(T)));
        }
    }
}
