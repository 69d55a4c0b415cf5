/*
 * Checks that the user has consented to every configured PC package game term. The terms come from
 * the terms config manager and the consented ids from the platform gate.
 */
namespace ZalvoMex.PolicyValidator
{
    using System.Linq;
    using System.Threading.Tasks;

    using Formula.Services.Platform.Data;
    using Formula.Services.Platform.Services;

    internal class PcPackageGameTermsConsentValidator : IPolicyValidator
    {
        internal const string PcPackageGameTermsAppGroupCode = "pps";

        public bool CanValidate(PolicyValidationContext context) => true;

        public void Prefetch(PolicyValidationContext context) => GetConsentedTermsAsync(context);

        /// <summary>
        /// Each of the PC package game terms must be among those the user consented to.
        /// </summary>
        public async Task<PolicyValidationResult> ValidateAsync(PolicyValidationContext context)
        {
            var termsConfigs = await context.TermsConfigManager.GetTermsConfigsAsync(TermsType.PcPackageGame).ConfigureAwait(false);
            var consentedTermsIds = await GetConsentedTermsAsync(context).ConfigureAwait(false);
            // All is true on an empty config list, so no configured terms means None. Ids are
            // compared as strings, so configs 7 and 9 with consent to 7 alone give
            // NeedPcPackageGameTermsConsent.
            return new PolicyValidationResult(termsConfigs.All(x => consentedTermsIds.Contains(x.Id.ToString())) ? DeficientPolicy.None : DeficientPolicy.NeedPcPackageGameTermsConsent, null);
        }

        /// <summary>
        /// Keyed by the constant, not by the game, so every game checked in the same context shares
        /// one request.
        /// </summary>
        private static Task<string[]> GetConsentedTermsAsync(PolicyValidationContext context) =>
            context.GetSharedTask("terms/" + PcPackageGameTermsAppGroupCode, () => context.ApiGate.GetConsentedTermsAsync(PcPackageGameTermsAppGroupCode));
    }
}
