namespace ZalvoMex.Services
{
    using System.Collections.Generic;
    using System.Configuration;
    using System.Threading.Tasks;

    /// <summary>
    /// Reads and writes PurpleDome.config; saves go through one task guarded by a lock so writes do
    /// not overlap.
    /// </summary>
    public class AppConfigurationService : IAppConfigurationService
    {
        private const string PurpleDomeConfig = "PurpleDome.config";

        private const string ConfigurationElement = "configuration";

        private readonly IDictionary<string, string> _defaultDictionary = new Dictionary<string, string>();

        private readonly object _saveTaskLock;

        private Task _saveTask;
    }
}
