using System;
using System.Net;
using System.Threading.Tasks;
using Formula.Core.Handlers;
using Formula.Services.Core;
using Formula.Services.Core.Extensions;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Data.Login;
using Formula.Services.Platform.Exceptions;
using Formula.Services.Platform.Sts.Data;
using Newtonsoft.Json;
using RestSharp;

namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// What the two gates share: the signed-in session, sent as a bearer token with every call, and one way of
    /// reading the answers. An answer other than 200 throws <see cref="GateException"/> with the platform's error
    /// (<c>{"code", "message", "kickReason"}</c>); when that error says the session expired or was kicked, the
    /// session is dropped and <see cref="SessionExpired"/> or <see cref="SessionKicked"/> is raised first. So the
    /// client learns it from any call, or from the session poll of each gate.
    /// </summary>
    public abstract class PlatformGateBase : WebApiServiceCore
    {
        private readonly ICorePropertyHandler _corePropertyHandler;

        /// <param name="baseUri">Host of the gate, from its creator.</param>
        /// <param name="corePropertyHandler">When given, each call carries the user's flow session.</param>
        protected PlatformGateBase(string baseUri, ICorePropertyHandler corePropertyHandler) : base(baseUri, 0)
        {
            _corePropertyHandler = corePropertyHandler;
        }

        /// <summary>
        /// Raised with the error of each failed call, before it is thrown.
        /// </summary>
        public event EventHandler<ErrorResultContext> ErrorOccurred;

        /// <summary>
        /// Raised with the new session after each sign-in of the gate.
        /// </summary>
        public event EventHandler<LoginResult> LoginCompleted;

        /// <summary>
        /// Raised when the platform answers that the session expired: the user must sign in again.
        /// </summary>
        public event EventHandler SessionExpired;

        /// <summary>
        /// Raised with the reason when the platform answers that it ended the session.
        /// </summary>
        public event EventHandler<KickReason> SessionKicked;

        /// <summary>
        /// The session of the last sign-in; null before it, after a sign-out and once the session has ended.
        /// </summary>
        public LoginResult LoginResult { get; private set; }

        public bool IsSignedIn => LoginResult != null;

        protected override RestRequest CreateRestRequest(Method method, string resource, Action<RestRequest> requestConfig = null)
        {
            var request = base.CreateRestRequest(method, resource, requestConfig);
            if (LoginResult != null)
                request.AddHeader("Authorization", "Bearer " + LoginResult.SessionToken);
            if (!string.IsNullOrEmpty(_corePropertyHandler?.UserFlowSessionId))
                request.AddHeader(_corePropertyHandler.HeaderPpSidKey, _corePropertyHandler.UserFlowSessionId);
            return request;
        }

        protected async Task<T> GetAsync<T>(string path, Action<RestRequest> requestConfig = null) =>
            Read<T>(path, await GetAsync(path, requestConfig).ConfigureAwait(false));

        protected async Task<T> PostAsync<T>(string path, object body = null) =>
            Read<T>(path, await PostAsync(path, body ?? new object()).ConfigureAwait(false));

        /// <summary>
        /// The session of a failed sign-in is none: the previous one is dropped first.
        /// </summary>
        protected async Task<LoginResult> SignInAsync(string path, object body)
        {
            LoginResult = null;
            LoginResult = await PostAsync<LoginResult>(path, body).ConfigureAwait(false);
            LoginCompleted?.Invoke(this, LoginResult);
            return LoginResult;
        }

        /// <summary>
        /// The session is dropped even when the sign-out call fails.
        /// </summary>
        protected async Task SignOutAsync(string path)
        {
            try {
                await PostAsync<object>(path).ConfigureAwait(false);
            }
            finally {
                LoginResult = null;
            }
        }

        /// <summary>
        /// Forgets the session without telling the platform.
        /// </summary>
        public void Reset() => LoginResult = null;

        private T Read<T>(string path, IRestResponse response)
        {
            if (response.StatusCode == HttpStatusCode.OK)
                return response.Deserialize<T>();

            ErrorResultContext error = null;
            try {
                error = response.Deserialize<ErrorResultContext>();
            }
            catch (JsonException) {
            }
            error = error ?? new ErrorResultContext { Message = response.ErrorMessage ?? response.StatusDescription };
            error.StatusCode = (int)response.StatusCode;
            error.Path = path;
            ErrorOccurred?.Invoke(this, error);

            if (error.Code == ErrorResultContext.SessionExpiredCode || error.Code == ErrorResultContext.SessionKickedCode) {
                LoginResult = null;
                if (error.Code == ErrorResultContext.SessionExpiredCode)
                    SessionExpired?.Invoke(this, EventArgs.Empty);
                else
                    SessionKicked?.Invoke(this, error.KickReason ?? default);
            }
            throw new GateException(error, response.ErrorException);
        }
    }
}
