using System.Threading.Tasks;

namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Mobile push API over the API gate.
    /// </summary>
    public class MobilePushApiService : IMobilePushApiService
    {
        private readonly ApiGate _apiGate;

        public MobilePushApiService(ApiGate apiGate)
        {
            _apiGate = apiGate;
        }

        public Task<string> GetPushTokenAsync(string appId) => _apiGate.GetPushTokenAsync(appId);
    }
}
