/*
 * Reads launcher, menu and module configuration from JSON files through the file config reader.
 * Each file is one object keyed by service network and region, or by region alone. TryRead walks
 * those keys one level at a time and converts what it finds. It logs and returns false when a
 * level is missing or the file can't be read or parsed. LoadLauncherAppConfig wraps the update
 * method and returns null on failure.
 */
namespace ZalvoMex.Services
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using Formula.Core;
    using Formula.Data.Launcher;
    using Formula.Data.Menu;
    using Formula.Data.Models;
    using Formula.Data.Modules;

    using Formula.Services.Log.Handlers;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    using ZalvoMex.Common.Shared;

    public class FileConfigurationService : IFileConfigurationService
    {
        private const string LauncherAppConfigFile = "LauncherAppConfig.json";

        private const string MenuConfigFile = "MenuConfig.json";

        private const string ModuleConfigFile = "ModuleConfig.json";

        /// <summary>
        /// When set, resolved localization keys are kept in the dictionary below.
        /// </summary>
        private readonly bool _cacheLocalizationKey;

        private readonly FileConfigReader _fileConfigReader;

        private readonly Dictionary<string, string> _localizationKeyDictionary = new Dictionary<string, string>();

        private ILogHandler _logHandler;

        public FileConfigurationService(FileConfigReader fileConfigReader, ILogHandler logHandler)
        {
            _fileConfigReader = fileConfigReader;
            _logHandler = logHandler;
        }

        public void ClearCache()
        {
            _localizationKeyDictionary.Clear();
        }

        public LauncherAppConfig LoadLauncherAppConfig(ServiceNetwork serviceNetwork, ServiceRegion serviceRegion)
        {
            UpdateLauncherAppConfig(serviceNetwork, serviceRegion, out var launcherAppConfig);
            return launcherAppConfig;
        }

        /// <summary>
        /// The file holds one configuration per service network and region.
        /// </summary>
        public bool UpdateLauncherAppConfig(ServiceNetwork serviceNetwork, ServiceRegion serviceRegion, out LauncherAppConfig launcherAppConfig)
        {
            // For example, network A and region B read file["A"]["B"]. Keys come from the enums'
            // ToString, so the JSON property names must match the enum member names.
            return TryRead(LauncherAppConfigFile, out launcherAppConfig, serviceNetwork, serviceRegion);
        }

        public bool UpdateMenuConfig(ServiceRegion serviceRegion, out MenuConfig menuConfig)
        {
            // The menu file is keyed by region only.
            return TryRead(MenuConfigFile, out menuConfig, serviceRegion);
        }

        public bool UpdateModuleConfig(ServiceNetwork serviceNetwork, ServiceRegion serviceRegion, out IList<IModuleConfig> moduleConfigs)
        {
            // Read as ModuleConfig objects and exposed as the interface list; on failure the list
            // is null.
            var updated = TryRead(ModuleConfigFile, out List<ModuleConfig> configs, serviceNetwork, serviceRegion);
            moduleConfigs = configs?.ToList<IModuleConfig>();
            return updated;
        }

        /// <summary>
        /// Takes the configuration under the keys, one level of the file's object each.
        /// </summary>
        private bool TryRead<TConfig>(string fileName, out TConfig config, params object[] keys)
        {
            // Callers get null for these class types on every false return.
            config = default;
            try
            {
                var token = _fileConfigReader.Read<JToken>(fileName);
                foreach (var key in keys)
                    token = token?[key.ToString()];
                if (token == null)
                {
                    _logHandler.WriteError($"{fileName} has no configuration for {string.Join("/", keys)}");
                    return false;
                }
                // A shape mismatch raises a JsonException here, which the catch below reports as
                // unreadable.
                config = token.ToObject<TConfig>();
                return true;
            }
            catch (Exception e) when (e is IOException || e is JsonException)
            {
                _logHandler.WriteError($"{fileName} unreadable: {e.Message}");
                return false;
            }
        }
    }
}
