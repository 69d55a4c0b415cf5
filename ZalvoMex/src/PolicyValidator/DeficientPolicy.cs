/*
 * Reasons a user cannot play a game, with None meaning nothing blocks. The shown validators return
 * None, AllGameAndServiceBan, OneGameBan, NotOpen or NeedPcPackageGameTermsConsent.
 */
namespace ZalvoMex.PolicyValidator
{
    public enum DeficientPolicy
    {
        None,

        NeedRealName,

        UnplayableAge,

        NeedParentalConsent,

        UnplayableGameTime,

        AllGameAndServiceBan,

        OneGameBan,

        NeedGlobalTermsConsent,

        NeedPcPackageGameTermsConsent,

        NeedEulaConsent,

        NeedPurchase,

        NotOpen,

        SecurityAuthRequired,

        NeedSubscription,

        NeedAdvancedAccess,

        KIdNeedParentalConsent,

        KIdNeedAgeAssurance,

        KIdUnplayableAge,

        KIdNeedAgeInput,

        SessionExpiredError,

        UnavailableForAccountType,

        UnavailableForAppleMarket,

        UnknownError,
    }
}
