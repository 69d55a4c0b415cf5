/*
 * The exception for a requirement package that could not be installed. It keeps the package's name
 * and, when known, its package and binary types.
 */
using System;
using Formula.Core.Types;
using Formula.Data.Game;

namespace ZalvoMex.Exceptions
{
    public class RequirementPackageException : Exception
    {
        private readonly string _packageName;

        /// <summary>
        /// Nullable, because not every failure can name a package or binary type.
        /// </summary>
        private readonly PackageType? _packageType;

        private readonly BinaryType? _binaryType;

        /// <summary>
        /// Both types default to null; the message names only the package.
        /// </summary>
        public RequirementPackageException(string packageName, PackageType? packageType = null, BinaryType? binaryType = null)
            : base($"The package {packageName} could not be installed.")
        {
            _packageName = packageName;
            _packageType = packageType;
            _binaryType = binaryType;
        }

        public string PackageName => _packageName;

        public PackageType? PackageType => _packageType;

        public BinaryType? BinaryType => _binaryType;
    }
}
