/*
 * Value names for the registry entries kept about installed games. DisplayName, DisplayIcon,
 * InstallLocation, InstallSource, UninstallString, Publisher and HelpLink are the standard value
 * names Windows reads from an uninstall entry; the rest belong to this program.
 */
namespace ZalvoMex.Services.Game.Keys
{
    public class RegistryKeys
    {
        public const string DisplayIcon = "DisplayIcon";
        public const string Uninstalling = "Uninstalling";
        public const string RegistryPath = "RegistryPath";
        public const string InstalledPath = "InstalledPath";
        public const string StartMenuFileName = "StartMenuFileName";
        public const string UninstallRegistryInfoPath = "UninstallRegistryInfoPath";
        public const string Type = "Type";
        public const string DisplayName = "DisplayName";
        public const string InstallLocation = "InstallLocation";
        public const string InstallSource = "InstallSource";
        public const string UninstallString = "UninstallString";
        public const string Uninstall = "Uninstall";
        public const string Publisher = "Publisher";
        public const string HelpLink = "HelpLink";
    }
}
