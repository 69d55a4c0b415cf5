namespace ZalvoMex.PolicyValidator
{
    using Formula.Services.Platform.Data;
    using Formula.Services.Platform.Services;

    using ZalvoMex.PolicyValidator.Exceptions;

    /// <summary>
    /// Ban check; codes listed below apply to the all-game-apps group rather than a single game.
    /// </summary>
    internal class CommonBanValidator : BanValidatorBase
    {
        private const string AllGameAppsAppGroupCode = "allgameapps";

        /// <summary>
        /// Ban codes treated as covering every game app.
        /// </summary>
        private static readonly int[] _allGameAppBanCodes = new int[] { 3003, 3009, 3010 };
    }
}
