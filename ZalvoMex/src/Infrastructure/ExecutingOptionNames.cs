/*
 * Gathers the command-line option names the launcher checks, as string constants.
 */
namespace ZalvoMex.Infrastructure
{
    public static class ExecutingOptionNames
    {
        public const string ClearCacheOption = "--clear-cache";
        public const string ClearStorageOption = "--clear-storage";
        public const string AutoRunOption = "--auto-run";
        /// <summary>
        /// ArgumentHelper leaves this option out of restart arguments.
        /// </summary>
        public const string RestartSignIn = "--restart-sign-in";
        /// <summary>
        /// Not the same option as --uninstall-gameid in ArgumentHelper's known list, which takes a
        /// value.
        /// </summary>
        public const string Uninstall = "--uninstall";
        public const string ServiceNetwork = "--service-network";
        public const string AppGroupCode = "--app-group-code";
        public const string GameDetail = "--game-detail";
        public const string AutoLogin = "--auto-login";
        public const string AccountMarketType = "--account-market-type";
        public const string AccountCompanyCode = "--account-company-code";
        public const string AccountCountryCode = "--account-country-code";
        public const string Background = "--background";
        /// <summary>
        /// This name and the ones below it, down to LabZone, are not in ArgumentHelper's known
        /// options, so a restart never repeats them.
        /// </summary>
        public const string GameId = "--game-id";
        public const string GPG = "--gpg";
        public const string PostUpdateLaunch = "--post-update-launch";
        public const string LabZone = "--lab-zone";
    }
}
