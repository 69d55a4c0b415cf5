using ZalvoMex.Natives;
using ZalvoMex.Storage;
using Formula.Core.Logging;
using Formula.Core.Extensions;
using Formula.Core.Security;

namespace ZalvoMex.Helpers
{
    public static class PurpleDirectoryHelper
    {
        /// <summary>
        /// Folder names under the per-user data root; renaming one orphans files already stored
        /// under the old name.
        /// </summary>
        private const string DownloadFolderName = "Downloads";
        private const string CompanyFolderName = "ExampleStudio";
        private const string ImageCacheFolderName = "Image";
        private const string IconCacheFolderName = "Icons";
        private const string CefCacheFolderName = "CefCache";
        private const string PurpleBoxCacheFolderName = "PurpleBox";
        private const string TempFolderName = "Temp";
        private const string EulaCacheFolderName = "EULA";
        private const string UserDatabaseName = "UserCache";
        private const string PurpleStoreSdkName = "purple-store-sdk";
        private const string RequirementPackages = "RequirementPackages";
    }
}
