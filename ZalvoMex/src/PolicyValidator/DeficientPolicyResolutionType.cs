/*
 * Ways a policy notification can offer the user to resolve a deficient policy.
 */
namespace ZalvoMex.PolicyValidator
{
    public enum DeficientPolicyResolutionType
    {
        OpenWebPopup,

        OpenWebBrowser,

        NavigateWeb,

        OpenTermsConsentView,

        SignInWithAnotherAccount,
    }
}
