using Formula.Core.Types;

namespace ZalvoMex.Models {
    /// <summary>
    /// Details needed to uninstall a game, including its registry subkeys.
    /// </summary>
    public class GameUninstallInfo {
        private string _gameName;
        private string _displayVersion;
        private string _defaultInstallDirectory;
        private string[] _registrySubKeys;
        private UninstallRegistryInfo _uninstallRegistryInfo;
    }
}
