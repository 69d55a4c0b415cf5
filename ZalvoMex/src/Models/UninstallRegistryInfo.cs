/*
 * Mutable description of one registry uninstall entry: its subkey, binary type, value names and
 * install source.
 */
using Formula.Core.Types;

namespace ZalvoMex.Models {
    /// <summary>
    /// Registry details for uninstalling, including subkey and binary type.
    /// </summary>
    public class UninstallRegistryInfo {
        private string _subKey;
        private BinaryType _archType;
        private string _windowsInstallerValueName;
        private string _uninstallStringValueName;
        private string _installSource;

        /// <summary>
        /// The subkey, value name and install source are plain read write wrappers, so they stay
        /// null until a caller sets them.
        /// </summary>
        public string SubKey
        {
            get => _subKey;
            set => _subKey = value;
        }

        public string UninstallStringValueName
        {
            get => _uninstallStringValueName;
            set => _uninstallStringValueName = value;
        }

        public string InstallSource
        {
            get => _installSource;
            set => _installSource = value;
        }
    }
}
