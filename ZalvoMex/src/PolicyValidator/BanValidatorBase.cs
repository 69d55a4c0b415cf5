/*
 * Abstract base of the ban validators. Naming it among the excluded types in the registry excludes
 * every validator derived from it.
 */
namespace ZalvoMex.PolicyValidator
{
    using System.Threading.Tasks;

    internal abstract class BanValidatorBase : IPolicyValidator
    {
        public abstract bool CanValidate(PolicyValidationContext context);

        public abstract void Prefetch(PolicyValidationContext context);

        public abstract Task<PolicyValidationResult> ValidateAsync(PolicyValidationContext context);
    }
}
