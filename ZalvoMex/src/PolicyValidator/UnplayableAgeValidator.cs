namespace ZalvoMex.PolicyValidator
{
    using System.Threading.Tasks;

    /// <summary>
    /// Blocks launch for a user younger than the minimum age the policy sets for the game.
    /// </summary>
    internal class UnplayableAgeValidator : IPolicyValidator
    {
        public bool CanValidate(PolicyValidationContext context) => true;

        /// <summary>
        /// The registry prefetches nothing for the age check: the minimum age is asked when it runs.
        /// </summary>
        public void Prefetch(PolicyValidationContext context)
        {
        }

        public async Task<PolicyValidationResult> ValidateAsync(PolicyValidationContext context) =>
            new PolicyValidationResult(context.UserInfo.Age < await context.ApiGate.GetMinimumAgeAsync(context.GameInfo.AppGroupCode).ConfigureAwait(false)
                                           ? DeficientPolicy.UnplayableAge : DeficientPolicy.None, null);
    }
}
