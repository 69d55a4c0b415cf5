namespace ZalvoMex.PolicyValidator
{
    using System;
    using System.Threading.Tasks;

    using Formula.Core.IoC;
    using Formula.Services.Platform.Data;
    using Formula.Services.Platform.Services;

    /// <summary>
    /// Blocks launch before the game's opening date.
    /// </summary>
    internal class GameOpenValidator : IPolicyValidator
    {
        private IPolicyNotificationFactory _policyNotificationFactory;

        public bool CanValidate(PolicyValidationContext context) => true;

        public void Prefetch(PolicyValidationContext context) => GetOpenDateAsync(context);

        /// <summary>
        /// A game that names no opening date, or whose date has come, is open; otherwise the date
        /// goes to the notification factory for its NotOpen notification. The registry creates its
        /// validators before the factory is registered, so it is looked up when first needed.
        /// </summary>
        public async Task<PolicyValidationResult> ValidateAsync(PolicyValidationContext context)
        {
            var openDate = await GetOpenDateAsync(context).ConfigureAwait(false);
            if (openDate == null || openDate <= DateTime.Now)
                return new PolicyValidationResult(DeficientPolicy.None, null);

            (_policyNotificationFactory ?? (_policyNotificationFactory = IoC.Resolve<IPolicyNotificationFactory>()))?.AddOrUpdateGameOpenDate(context.BuildId, openDate.Value);
            return new PolicyValidationResult(DeficientPolicy.NotOpen, null);
        }

        private static Task<DateTime?> GetOpenDateAsync(PolicyValidationContext context) =>
            context.GetSharedTask("opendate/" + context.GameInfo.AppGroupCode, () => context.ApiGate.GetOpenDateAsync(context.GameInfo.AppGroupCode));
    }
}
