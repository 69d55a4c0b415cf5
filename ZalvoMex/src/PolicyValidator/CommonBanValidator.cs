/*
 * Asks the platform gate whether play is allowed, first for all game apps and then for the game's
 * own app group, and turns the answers into a ban result.
 */
namespace ZalvoMex.PolicyValidator
{
    using System.Linq;
    using System.Threading.Tasks;

    using Formula.Services.Platform.Data;
    using Formula.Services.Platform.Exceptions;
    using Formula.Services.Platform.Services;

    internal class CommonBanValidator : BanValidatorBase
    {
        private const string AllGameAppsAppGroupCode = "allgameapps";

        /// <summary>
        /// Error codes that, when the gate throws one of them during either check, give an
        /// all-games ban with the platform's message.
        /// </summary>
        private static readonly int[] _allGameAppBanCodes = new int[] { 3003, 3009, 3010 };

        /// <summary>
        /// A ban holds for every game.
        /// </summary>
        public override bool CanValidate(PolicyValidationContext context) => true;

        public override void Prefetch(PolicyValidationContext context)
        {
            // Both requests start without being awaited. The context's shared tasks keep them, so
            // ValidateAsync awaits the same requests instead of sending new ones.
            IsPlayAllowedAsync(context, AllGameAppsAppGroupCode);
            IsPlayAllowedAsync(context, context.GameInfo.AppGroupCode);
        }

        /// <summary>
        /// A ban of all game apps first, then of the game's own app group.
        /// </summary>
        public override async Task<PolicyValidationResult> ValidateAsync(PolicyValidationContext context)
        {
            try
            {
                if (!await IsPlayAllowedAsync(context, AllGameAppsAppGroupCode).ConfigureAwait(false))
                    return new PolicyValidationResult(DeficientPolicy.AllGameAndServiceBan, null);

                return new PolicyValidationResult(await IsPlayAllowedAsync(context, context.GameInfo.AppGroupCode).ConfigureAwait(false)
                                                      ? DeficientPolicy.None
                                                      : DeficientPolicy.OneGameBan, null);
            }
            catch (GateException e) when (int.TryParse(e.ErrorContext.Code, out var code) && _allGameAppBanCodes.Contains(code))
            {
                return new PolicyValidationResult(DeficientPolicy.AllGameAndServiceBan, e.ErrorContext.Message);
            }
        }

        /// <summary>
        /// For app group X the keys are allowed/allgameapps and allowed/X, so any other caller in
        /// the same context asking for either shares the request.
        /// </summary>
        private static Task<bool> IsPlayAllowedAsync(PolicyValidationContext context, string appGroupCode) =>
            context.GetSharedTask("allowed/" + appGroupCode, () => context.ApiGate.IsPlayAllowedAsync(appGroupCode));
    }
}
