using Formula.Services.Platform;

namespace ZalvoMex.Services
{
    /// <summary>
    /// The setting items are those of PurpleDome.config, each under its type's key.
    /// </summary>
    public class SettingService : ISettingService
    {
        private readonly IAppConfigurationService _appConfigurationService;

        public SettingService(IAppConfigurationService appConfigurationService)
        {
            _appConfigurationService = appConfigurationService;
        }

        public string GetSettingItemByType(string type) => _appConfigurationService.Get(type);
    }
}
