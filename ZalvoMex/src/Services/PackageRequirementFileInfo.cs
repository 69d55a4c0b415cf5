/*
 * Immutable holder that pairs a package requirement with its file path and file name, set once in
 * the constructor and exposed read-only.
 */
using Formula.Data.Game;
using Formula.Services.Platform.Services;

namespace ZalvoMex.Services
{
    /// <summary>
    /// PackageRequirementFileInfo 클래스
    /// </summary>
    public sealed class PackageRequirementFileInfo
    {
        /// <summary>
        /// File path and name of a package requirement.
        /// </summary>
        private readonly string _filePath;

        private readonly PackageRequirement _packageRequirement;

        private readonly string _fileName;

        /// <summary>
        /// The arguments come in the order path, requirement, name, and none of them is checked for
        /// null.
        /// </summary>
        public PackageRequirementFileInfo(string filePath, PackageRequirement packageRequirement, string fileName)
        {
            _filePath = filePath;
            _packageRequirement = packageRequirement;
            _fileName = fileName;
        }

        public string FilePath => _filePath;

        public PackageRequirement PackageRequirement => _packageRequirement;

        public string FileName => _fileName;
    }
}
