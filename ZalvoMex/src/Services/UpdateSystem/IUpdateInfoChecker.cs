/*
 * Queries about a game's or the launcher's update state: server and local versions, install
 * package details, execution info, and file hash checks.
 */
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Updaters.Data;

namespace ZalvoMex.Services.UpdateSystem
{
    public interface IUpdateInfoChecker
    {
        Task<string> GetPurpleUpdateVersionAsync(UpdateInfo updateInfo);

        Task<int> GetPurpleMajorVersionAsync(UpdateInfo updateInfo);

        Task<bool> NeedsUpdateAsync(UpdateInfo updateInfo);
        Task<GameExecutionInfo> GetGameExecutionInfoAsync(UpdateInfo updateInfo);

        Task<string> GetInstallArgumentsAsync(UpdateInfo updateInfo);

        Task<string> GetInstallFileNameAsync(UpdateInfo updateInfo);

        Task<bool> ValidFilesHashAsync(UpdateInfo updateInfo);

        Task<bool> ValidFilesHashAsync(UpdateInfo updateInfo, string path);

        /// <summary>
        /// The local global version is what NeedsUpdateAsync compares the server's version against.
        /// </summary>
        Task<int> GetLocalGlobalVersionAsync(UpdateInfo updateInfo);

        Task<bool> NeedsLanguagePakUpdateAsync(UpdateInfo updateInfo);

        /// <summary>
        /// Gives a fixed failure value instead of a version when the server can't be reached; the
        /// flag asks for that failure to be logged.
        /// </summary>
        Task<int> GetLatestGlobalVersionAsync(UpdateInfo updateInfo, bool writeConnectionFailedLog = false);

        /// <summary>
        /// The timeout is in seconds; null waits without a limit.
        /// </summary>
        Task<string> GetFullDownloadSizeAsync(UpdateInfo updateInfo, int? timeoutSeconds=null);

        bool IsUseValidFilesHash(CompanyServiceInfo companyServiceInfo);

        Task<InstallPackageInfo> GetInstallPackageInfoAsync(UpdateInfo updateInfo);

        Task<CompanyServiceInfo> GetCompanyServiceInfoAsync(UpdateInfo updateInfo);
    }
}
