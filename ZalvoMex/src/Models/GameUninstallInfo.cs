/*
 * Mutable record of what uninstalling a game needs: its name, version, default directory, registry
 * subkeys and one uninstall registry entry. The properties are plain field wrappers without
 * notification, so callers fill it in piece by piece and nothing checks that the pieces agree.
 */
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

        public string GameName
        {
            get => _gameName;
            set => _gameName = value;
        }

        public string DisplayVersion
        {
            get => _displayVersion;
            set => _displayVersion = value;
        }

        public string DefaultInstallDirectory
        {
            get => _defaultInstallDirectory;
            set => _defaultInstallDirectory = value;
        }

        /// <summary>
        /// The array is handed out by reference, so changing its elements through the getter
        /// changes this object's keys.
        /// </summary>
        public string[] RegistrySubKeys
        {
            get => _registrySubKeys;
            set => _registrySubKeys = value;
        }

        public UninstallRegistryInfo UninstallRegistryInfo
        {
            get => _uninstallRegistryInfo;
            set => _uninstallRegistryInfo = value;
        }
    }
}
