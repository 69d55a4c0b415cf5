namespace Formula.Updaters.Data
{
    /// <summary>
    /// Update information of a game.
    /// </summary>
    public class UpdateInfo
    {
        /// <summary>
        /// Address of the patch server.
        /// </summary>
        public string Address { get; set; }

        public string GameId { get; set; }

        public uint CompanyId { get; set; }

        /// <summary>
        /// Folder the game is installed in.
        /// </summary>
        public string TargetDirectory { get; set; }

        /// <summary>
        /// Signed URL the platform gives for the update.
        /// </summary>
        public string SignedUrl { get; set; }
    }
}
