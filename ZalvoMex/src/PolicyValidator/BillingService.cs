/*
 * Forwards billing and playability questions to the platform's API gate. Each method is a thin
 * pass-through that takes the app group code from the GameInfo when one is passed, so results,
 * failures and exceptions are the gate's own.
 */
namespace ZalvoMex.PolicyValidator
{
    using System.Threading.Tasks;

    using Formula.Data.Game;
    using Formula.Services.Platform.Data;
    using Formula.Services.Platform.Services;

    public class BillingService : IBillingService
    {
        private readonly ApiGate _apiGate;

        public BillingService(ApiGate apiGate)
        {
            _apiGate = apiGate;
        }

        /// <summary>
        /// A null gameInfo throws here, before the gate is reached.
        /// </summary>
        public Task<bool> IsPlayableAsync(GameInfo gameInfo) => _apiGate.IsPlayableAsync(gameInfo.AppGroupCode);

        public Task<InternetCafeMultiChargeInfo> GetInternetCafeMultiChargeInfoAsync(string appGroupCode) => _apiGate.GetInternetCafeMultiChargeInfoAsync(appGroupCode);

        public Task<bool> SetInternetCafeMultiChargeAsync(bool isCharge) => _apiGate.SetInternetCafeMultiChargeAsync(isCharge);

        public Task<bool> IsGameSubscribedAsync(GameInfo gameInfo) => _apiGate.IsGameSubscribedAsync(gameInfo.AppGroupCode);

        public Task<bool> HasGradeAccessAsync(string appGroupCode, string gradeKey) => _apiGate.HasGradeAccessAsync(appGroupCode, gradeKey);
    }
}
