namespace ZalvoMex.PolicyValidator
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal static class PolicyValidatorRegistry
    {
        /// <summary>
        /// Each validator is paired with a flag read by the registry: whether its requests are
        /// prefetched when the run starts. In the order they are asked.
        /// </summary>
        private static readonly ValueTuple<bool, IPolicyValidator>[] _entries =
        {
            (true, new CommonBanValidator()),
            (true, new UnplayableGameTimeValidator()),
            (false, new UnplayableAgeValidator()),
            (true, new GameOpenValidator()),
            (true, new PcPackageGameTermsConsentValidator()),
        };

        /// <summary>
        /// Ban, play-time and age checks as one group; keep in step with the shorter list below.
        /// </summary>
        private static readonly IReadOnlyList<Type> _banTimeAgeValidatorTypes = new Type[]
        {
            typeof(CommonBanValidator),
            typeof(UnplayableGameTimeValidator),
            typeof(UnplayableAgeValidator),
        };

        /// <summary>
        /// The same group without the age check.
        /// </summary>
        private static readonly IReadOnlyList<Type> _banTimeValidatorTypes = new Type[]
        {
            typeof(CommonBanValidator),
            typeof(UnplayableGameTimeValidator),
        };

        /// <summary>
        /// The validators that apply to the run, in order, less those of the excluded types (a base
        /// type excludes all that derive from it); the flagged ones' requests are started at once.
        /// </summary>
        public static IReadOnlyList<IPolicyValidator> GetValidators(PolicyValidationContext context, IEnumerable<Type> excludeTypes = null)
        {
            var entries = _entries.Where(x => (excludeTypes == null || !excludeTypes.Any(type => type.IsInstanceOfType(x.Item2))) && x.Item2.CanValidate(context)).ToList();
            foreach (var entry in entries.Where(x => x.Item1))
                entry.Item2.Prefetch(context);
            return entries.Select(x => x.Item2).ToList();
        }
    }
}
