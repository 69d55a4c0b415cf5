/*
 * Billing checks for a game: whether it is playable or subscribed, whether the user has a grade's
 * access in an app group, and internet cafe multi-charge info and setting.
 */
namespace ZalvoMex.PolicyValidator
{
    using System.Threading.Tasks;

    using Formula.Data.Game;
    using Formula.Services.Platform.Data;

    public interface IBillingService
    {
        Task<bool> IsPlayableAsync(GameInfo gameInfo);

        Task<InternetCafeMultiChargeInfo> GetInternetCafeMultiChargeInfoAsync(string appGroupCode);

        Task<bool> SetInternetCafeMultiChargeAsync(bool isCharge);

        Task<bool> IsGameSubscribedAsync(GameInfo gameInfo);

        Task<bool> HasGradeAccessAsync(string appGroupCode, string gradeKey);
    }
}
