using System;
using System.IO;
using ZalvoMex.Natives;
using Formula.Core.Extensions;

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

        /// <summary>
        /// The per-user data root: the company folder under the user's local application data.
        /// </summary>
        public static string RootPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), CompanyFolderName);

        /// <summary>
        /// The folder of the images kept by the dedicated image cache.
        /// </summary>
        public static string ImageCachePath => Path.Combine(RootPath, ImageCacheFolderName);

        /// <summary>
        /// The folder the installers of the packages games need are downloaded to.
        /// </summary>
        public static string RequirementPackagesPath => Path.Combine(RootPath, RequirementPackages);

        /// <summary>
        /// The folder the terms documents are downloaded to.
        /// </summary>
        public static string EulaCachePath => Path.Combine(RootPath, EulaCacheFolderName);
    }
}
