namespace Common.HashToolkit
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;

    /// <summary>
    /// The hash a downloaded file is checked against: its SHA-256, in hex.
    /// </summary>
    public static class FileHash
    {
        /// <summary>
        /// Whether the file is there with the given hash (letter case aside).
        /// </summary>
        public static bool Matches(string path, string hash)
        {
            if (!File.Exists(path))
                return false;
            using (var sha256 = SHA256.Create())
            using (var stream = File.OpenRead(path))
                return string.Equals(string.Concat(sha256.ComputeHash(stream).Select(x => x.ToString("x2"))), hash, StringComparison.OrdinalIgnoreCase);
        }
    }
}
