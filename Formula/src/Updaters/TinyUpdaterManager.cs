using System;
using System.Text;
using Formula.Updaters.Data;
using TinyUpdater.NET;

namespace Formula.Updaters
{
    /// <summary>
    /// The <see cref="ITinyUpdaterManager"/> over the native updater. The queries on a game run on
    /// the session its owner gives for the game id (and closes); each updater it gives has its own.
    /// </summary>
    public class TinyUpdaterManager : ITinyUpdaterManager
    {
        private readonly Func<string, TinyUpdater> _sessionProvider;

        public TinyUpdaterManager(Func<string, TinyUpdater> sessionProvider)
        {
            _sessionProvider = sessionProvider;
        }

        public IUpdater CreateUpdater(UpdateInfo updateInfo)
        {
            return new GameUpdater(new TinyUpdater(), updateInfo);
        }

        public uint GetLocalVersion(UpdateInfo updateInfo)
        {
            return USNativeMethods.GetLocalVersion(updateInfo.TargetDirectory, updateInfo.GameId);
        }

        public bool CheckLatestVersion(UpdateInfo updateInfo, bool hashCheck)
        {
            return USNativeMethods.CheckLatestVersion(_sessionProvider(updateInfo.GameId).Handle, updateInfo.Address, updateInfo.GameId, updateInfo.CompanyId, updateInfo.TargetDirectory, hashCheck);
        }

        public bool CheckFilesHash(UpdateInfo updateInfo, string path = null)
        {
            return USNativeMethods.CheckFilesHash(_sessionProvider(updateInfo.GameId).Handle, updateInfo.Address, updateInfo.GameId, updateInfo.CompanyId, updateInfo.TargetDirectory, path) == 0;
        }

        public bool CheckSelectedFolders(UpdateInfo updateInfo, string selectedFolders)
        {
            return USNativeMethods.CheckSelectedFolders(_sessionProvider(updateInfo.GameId).Handle, updateInfo.Address, updateInfo.GameId, updateInfo.CompanyId, updateInfo.TargetDirectory, selectedFolders);
        }

        public CompanyServiceInfo GetCompanyServiceInfo(UpdateInfo updateInfo)
        {
            // The arrays must have their SizeConst lengths before the call.
            var info = new USNativeMethods.CompanyServiceInfo
            {
                exeFileName = new byte[1024], exeArgument = new char[1024], gameArgument = new char[2049], gameLanguagePack = new char[1025],
                postPageUrl = new char[1024], fullDownloadUrl = new char[4096], fullDownloadSize = new char[1024], fullDownloadVersion = new char[1024],
                message = new char[1024],
            };
            var success = USNativeMethods.GetCompanyServiceInfo(_sessionProvider(updateInfo.GameId).Handle, ref info, updateInfo.Address, updateInfo.GameId, updateInfo.CompanyId);
            var exeFileNameLength = Array.IndexOf(info.exeFileName, (byte)0);
            return new CompanyServiceInfo
            {
                Success = success && info.success,
                Message = Text(info.message),
                GlobalVersion = info.globalVersion,
                ForwardVersion = info.forwardVersion,
                UpdateMethodCode = info.updateMethodCode,
                PostPageUrl = Text(info.postPageUrl),
                ExecutionInfo = new GameExecutionInfo
                {
                    ExeFileName = Encoding.UTF8.GetString(info.exeFileName, 0, exeFileNameLength < 0 ? info.exeFileName.Length : exeFileNameLength),
                    ExeArgument = Text(info.exeArgument),
                    GameArgument = Text(info.gameArgument),
                    GameLanguagePack = Text(info.gameLanguagePack),
                    ExeEnableFlag = info.exeEnableFlag,
                },
                InstallPackageInfo = new InstallPackageInfo
                {
                    FullDownloadUrl = Text(info.fullDownloadUrl),
                    FullDownloadType = info.fullDownloadType,
                    FullDownloadSize = Text(info.fullDownloadSize),
                    FullDownloadVersion = Text(info.fullDownloadVersion),
                },
            };
        }

        /// <summary>
        /// The characters up to the first NUL.
        /// </summary>
        private static string Text(char[] chars)
        {
            var length = Array.IndexOf(chars, '\0');
            return new string(chars, 0, length < 0 ? chars.Length : length);
        }
    }
}
