namespace ZalvoMex.PolicyValidator
{
    using System;
    using System.Collections.Generic;

    internal static class PolicyValidatorRegistry
    {
        /// <summary>
        /// Each validator is paired with a flag read by the registry.
        /// </summary>
        private static readonly ValueTuple<bool, IPolicyValidator>[] _entries;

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
    }
}
