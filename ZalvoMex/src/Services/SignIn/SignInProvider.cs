/*
 * Signs in to the two platform gates, API and CLI, and hands out a token from each so that one
 * gate's sign-in can feed the other. All three sign-ins go through one generic helper. That helper
 * turns a GateException into a failed result with the platform's message. If CancelSignIn was
 * called during the gate call, it resets that gate and marks the result cancelled.
 * SignInServiceBase makes a new instance with fresh gates for each sign-in.
 */
using System;
using System.Threading.Tasks;
using Formula.Services.Platform.Exceptions;
using Formula.Domain;
using ZalvoMex.Models;
using ZalvoMex.Managers;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data.Login;
using Formula.Services.Platform.Services;

namespace ZalvoMex.Services.SignIn
{
    public class SignInProvider : ISignInProvider
    {
        private readonly ApiGate _apiGate;
        private readonly CliGate _cliGate;
        private readonly ILogHandler _logHandler;

        /// <summary>
        /// Set by CancelSignIn: the sign-in in progress ends cancelled, its sessions dropped.
        /// </summary>
        private volatile bool _isCanceled;

        public SignInProvider(ApiGate apiGate, CliGate cliGate, ILogHandler logHandler)
        {
            _apiGate = apiGate;
            _cliGate = cliGate;
            _logHandler = logHandler;
        }

        public Task<string> GetTokenFromCliGateAsync() => _cliGate.GetTokenAsync();

        public Task<string> GetTokenFromApiGateAsync() => _apiGate.GetTokenAsync();

        /// <summary>
        /// The saved-user workflow uses the default provider code; the token and web sign-ins pass
        /// the base class's own code.
        /// </summary>
        public Task<SignInResult> SignInToCliGateAsync(string token, string providerCode = "np") =>
            SignInAsync(nameof(CliGate), () => _cliGate.SignInAsync(token, providerCode), (x, message, isCanceled) => new SignInResult(x, message, isCanceled), _cliGate.Reset);

        public Task<SignInResult> SignInToApiGateAsync(string token, bool isStaySignedIn) =>
            SignInAsync(nameof(ApiGate), () => _apiGate.SignInAsync(token, isStaySignedIn), (x, message, isCanceled) => new SignInResult(x, message, isCanceled), _apiGate.Reset);

        /// <summary>
        /// The saved session signs in with its sync token; the result carries the renewed session.
        /// </summary>
        public Task<SessionSecretSignInResult> SignInToApiGateAsync(string userId, UserSession userSession) =>
            SignInAsync(nameof(ApiGate), () => _apiGate.SignInAsync(userId, userSession.SyncToken),
                        (x, message, isCanceled) => new SessionSecretSignInResult(x, x == null ? null : new UserSession(x.SyncToken, x.Nickname, DateTime.Now), message, isCanceled),
                        _apiGate.Reset);

        /// <summary>
        /// Only sets the flag; a sign-in already waiting on its gate call checks it once the call
        /// returns.
        /// </summary>
        public void CancelSignIn() => _isCanceled = true;

        /// <summary>
        /// A refused sign-in is a result without a login, with the platform's message; one cancelled
        /// meanwhile drops the session it got.
        /// </summary>
        private async Task<T> SignInAsync<T>(string gateName, Func<Task<LoginResult>> signIn, Func<LoginResult, string, bool, T> createResult, Action reset)
        {
            // Cleared at the start of each sign-in, so a cancel from an earlier attempt does not
            // affect this one; a cancel made before this line is lost.
            _isCanceled = false;
            LoginResult loginResult;
            try
            {
                loginResult = await signIn().ConfigureAwait(false);
            }
            catch (GateException e)
            {
                _logHandler.WriteError($"[SignInProvider] {gateName}: {e.ErrorContext.Code} {e.ErrorContext.Message}");
                // A refused sign-in is never marked cancelled, even if CancelSignIn was called
                // meanwhile.
                return createResult(null, e.ErrorContext.Message, false);
            }

            // The login already happened on the gate, so the reset undoes it there. For a
            // SignInResult, the login stays in the result but IsSuccess is false.
            if (_isCanceled)
                reset();
            // Logs the user id, with a cancelled mark when the flag is set.
            _logHandler.Debug($"[SignInProvider] {gateName}: {loginResult.UserId}{(_isCanceled ? " canceled" : string.Empty)}");
            return createResult(loginResult, null, _isCanceled);
        }
    }
}
