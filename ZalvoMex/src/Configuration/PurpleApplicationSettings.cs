using Formula.Core.IoC;
using ZalvoMex.Services;

namespace ZalvoMex.Configuration
{
    /// <summary>
    /// The launcher's own settings of PurpleDome.config.
    /// </summary>
    public static class PurpleApplicationSettings
    {
        /// <summary>
        /// The launcher's game id, the one it updates itself as (PurpleDome.config's PurpleGameId).
        /// </summary>
        public static string PurpleLauncherProdGameId => IoC.Resolve<IAppConfigurationService>().Get("PurpleGameId");
    }
}
