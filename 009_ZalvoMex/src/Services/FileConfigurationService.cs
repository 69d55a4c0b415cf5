namespace ZalvoMex.Services
{
    using System.Collections.Generic;

    using Formula.Services.Log.Handlers;
    using Formula.Services.Log.Logging;

    using Newtonsoft.Json;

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
    }
}
