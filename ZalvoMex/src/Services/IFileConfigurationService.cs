/*
 * Contract for loading launcher, menu and module configuration, keyed by service network and
 * region; the menu configuration takes a region alone. Each Update method returns a bool and
 * passes its configuration out through an out parameter.
 */
using Formula.Core;
using Formula.Data.Launcher;
using Formula.Data.Menu;
using Formula.Data.Modules;
using System.Collections.Generic;
using Formula.Data.Models;

namespace ZalvoMex.Services
{
    public interface IFileConfigurationService
    {
        void ClearCache();

        LauncherAppConfig LoadLauncherAppConfig(ServiceNetwork serviceNetwork, ServiceRegion serviceRegion);

        bool UpdateLauncherAppConfig(ServiceNetwork serviceNetwork, ServiceRegion serviceRegion, out LauncherAppConfig launcherAppConfig);

        bool UpdateMenuConfig(ServiceRegion serviceRegion, out MenuConfig menuConfig);

        bool UpdateModuleConfig(ServiceNetwork serviceNetwork, ServiceRegion serviceRegion, out IList<IModuleConfig> moduleConfigs);
    }
}
