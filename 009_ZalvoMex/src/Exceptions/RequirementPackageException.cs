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
    }
}
