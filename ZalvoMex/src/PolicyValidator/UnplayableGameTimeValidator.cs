namespace ZalvoMex.PolicyValidator
{
    using System.Threading.Tasks;

    /// <summary>
    /// Blocks launch while the user's play-time limits forbid the game.
    /// </summary>
    internal class UnplayableGameTimeValidator : IPolicyValidator
    {
        public bool CanValidate(PolicyValidationContext context) => true;

        public void Prefetch(PolicyValidationContext context) => IsPlayTimeAllowedAsync(context);

        public async Task<PolicyValidationResult> ValidateAsync(PolicyValidationContext context) =>
            new PolicyValidationResult(await IsPlayTimeAllowedAsync(context).ConfigureAwait(false) ? DeficientPolicy.None : DeficientPolicy.UnplayableGameTime, null);

        private static Task<bool> IsPlayTimeAllowedAsync(PolicyValidationContext context) =>
            context.GetSharedTask("playtime/" + context.GameInfo.AppGroupCode, () => context.ApiGate.IsPlayTimeAllowedAsync(context.GameInfo.AppGroupCode));
    }
}
