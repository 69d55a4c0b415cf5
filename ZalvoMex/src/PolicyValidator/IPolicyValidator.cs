/*
 * One policy check: whether it applies to a context, a prefetch that starts its requests early,
 * and the awaited result.
 */
namespace ZalvoMex.PolicyValidator
{
    using System.Threading.Tasks;


    internal interface IPolicyValidator
    {
        bool CanValidate(PolicyValidationContext context);

        void Prefetch(PolicyValidationContext context);

        Task<PolicyValidationResult> ValidateAsync(PolicyValidationContext context);
    }
}
