/*
 * Declares the Lime gateway contract: LoginAsync takes an authentication token and returns a
 * LimeLoginResult, while members expose the host, AuthResult and an authentication flag beside
 * logout, subscription, push-status and localization calls.
 */
using Formula.Services.Lime.Data;
using RestSharp;
using System;
using System.Threading.Tasks;

namespace Formula.Services.Lime
{
    public interface ILimeGate
    {
        Uri Host { get; }

        LimeLoginResult AuthResult { get; }

        bool IsAuthenticated { get; }

        Task<IRestResponse> LogoutAsync();

        Task RefreshSubscriptionAsync();

        Task<PushStatusResult> SetPushStatusOffAsync(string groupUserId);

        Task<LimeLocalizationMessageTable> GetLimeLocalizationMessageTableAsync(string langCode);
        Task<LimeLoginResult> LoginAsync(string authnToken);
    }
}
