using Formula.Updaters.Data;

namespace Formula.Updaters
{
    /// <summary>
    /// The native updater's synchronous queries on a game's local files and its patch server.
    /// </summary>
    public interface ITinyUpdaterManager : IUpdaterManager
    {
        /// <summary>
        /// The version installed in the target folder; 0 when none is.
        /// </summary>
        uint GetLocalVersion(UpdateInfo updateInfo);

        /// <summary>
        /// True when the local version is the server's global version; with hashCheck, its files
        /// must also match the manifest. False when the server can't be asked.
        /// </summary>
        bool CheckLatestVersion(UpdateInfo updateInfo, bool hashCheck);

        /// <summary>
        /// True when every file of the local version, or only path, matches the manifest.
        /// </summary>
        bool CheckFilesHash(UpdateInfo updateInfo, string path = null);

        CompanyServiceInfo GetCompanyServiceInfo(UpdateInfo updateInfo);

        /// <summary>
        /// True when the files of the selected (';'-separated) folders match the manifest.
        /// </summary>
        bool CheckSelectedFolders(UpdateInfo updateInfo, string selectedFolders);
    }
}
