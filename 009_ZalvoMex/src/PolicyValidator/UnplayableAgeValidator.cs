namespace ZalvoMex.PolicyValidator
{
    using System.Threading.Tasks;

    /// <summary>
    /// Blocks launch for a user younger than the minimum age the user's record holds.
    /// </summary>
    internal class UnplayableAgeValidator : IPolicyValidator
    {
        public bool CanValidate(PolicyValidationContext context) => true;

        /// <summary>
        /// The record holds both ages: there is nothing to ask.
        /// </summary>
        public void Prefetch(PolicyValidationContext context)
        {
        }

        public Task<PolicyValidationResult> ValidateAsync(PolicyValidationContext context) =>
            Task.FromResult(new PolicyValidationResult(context.UserInfo.Age < context.UserInfo.MinimumAge ? DeficientPolicy.UnplayableAge : DeficientPolicy.None, null));
    }
}
