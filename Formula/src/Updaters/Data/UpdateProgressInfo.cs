namespace Formula.Updaters.Data
{
    /// <summary>
    /// Progress of an update.
    /// </summary>
    public class UpdateProgressInfo
    {
        public uint LocalVersion { get; set; }

        public uint GlobalVersion { get; set; }

        public uint ForwardVersion { get; set; }

        public TinyUpdateMode Mode { get; set; }

        /// <summary>
        /// Files and bytes the job brings down.
        /// </summary>
        public uint TotalFileCount { get; set; }

        public ulong TotalBytes { get; set; }

        /// <summary>
        /// Files and bytes of level 1, after which the game can be played.
        /// </summary>
        public uint Level1FileCount { get; set; }

        public ulong Level1Bytes { get; set; }

        /// <summary>
        /// File being downloaded.
        /// </summary>
        public string FileName { get; set; }

        public ulong DownloadedBytes { get; set; }

        public ulong UpdatedBytes { get; set; }

        /// <summary>
        /// Number of the file being downloaded, from 1.
        /// </summary>
        public uint CurrentCount { get; set; }

        public ulong CheckedFileCount { get; set; }

        public ulong CheckFileTotal { get; set; }

        public uint CompletedLevel { get; set; }

        internal UpdateProgressInfo Copy()
        {
            return (UpdateProgressInfo)MemberwiseClone();
        }
    }
}
