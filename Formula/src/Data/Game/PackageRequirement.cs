namespace Formula.Data.Game
{
    /// <summary>
    /// A package a game needs installed.
    /// </summary>
    public class PackageRequirement
    {
        public string Name { get; set; }

        /// <summary>
        /// The package's installer, as the patch server names it.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Passed to the installer so that it runs without asking.
        /// </summary>
        public string Arguments { get; set; }
    }
}
