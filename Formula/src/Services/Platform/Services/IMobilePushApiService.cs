using System.Threading.Tasks;

namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Mobile push API.
    /// </summary>
    public interface IMobilePushApiService
    {
        /// <summary>
        /// The user's push token for the app, with which the push handler logs in to the push gateway.
        /// </summary>
        Task<string> GetPushTokenAsync(string appId);
    }
}
