/*
 * Finishes a main-account sign-in that the base class has run: it validates the login and, on
 * success, builds the client over both gates, stores the user and makes it the main user. Before
 * each sign-in, the base class's Begin sets ApiGate, CliGate, IsStaySignedIn and AuthnToken, and
 * it then calls ProcessSignInResultAsync with the gates' result. These members therefore describe
 * the sign-in being processed only inside that call. A failure returns the incoming result or a
 * new failed one, and the saved accounts are left untouched.
 */
using System.Threading.Tasks;
using Formula.Services.Platform.Exceptions;
using Formula.Domain;
using ZalvoMex.Infrastructure;
using ZalvoMex.Models;
using ZalvoMex.Properties;
using ZalvoMex.ViewModels.Bases;
using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data.Login;
using Formula.Services.Platform.Services;
using Formula.View.Core;
using ZalvoMex.Services.WebService;

namespace ZalvoMex.Services.SignIn
{
    public class MainSignInService : SignInServiceBase
    {
        private readonly MainSignInValidator _mainSignInValidator;
        private readonly IMainUserInfoService _mainUserInfoService;
        private readonly INcClientFactory _ncClientFactory;
        private readonly WebContentsProvider _webContentsProvider;

        public MainSignInService(IGateFactory gateFactory, ISignInWebViewController signInWebViewController, ISignInWorkflowFactory signInWorkflowFactory,
                                 ISignUpService signUpService, IMainUserInfoService mainUserInfoService, IUserInfoFactory userInfoFactory, ILogHandler logHandler,
                                 MainSignInValidator mainSignInValidator, INcClientFactory ncClientFactory, WebContentsProvider webContentsProvider)
            : base(gateFactory, signInWebViewController, signInWorkflowFactory, signUpService, mainUserInfoService, userInfoFactory, logHandler)
        {
            _mainSignInValidator = mainSignInValidator;
            _mainUserInfoService = mainUserInfoService;
            _ncClientFactory = ncClientFactory;
            _webContentsProvider = webContentsProvider;
        }

        /// <summary>
        /// A validated sign-in makes the main user over a client of both gates, keeps the user in the
        /// saved accounts (with the session when the user stays signed in) and in the user context; the
        /// pages sign in with its web session (the web sign-in's authn token, none for the others).
        /// </summary>
        protected override async Task<SignInResult> ProcessSignInResultAsync(SignInResult signInResult)
        {
            // A failed or cancelled result is passed on unchanged, so the caller sees the gate's
            // own message.
            if (!signInResult.IsSuccess)
            {
                LogHandler.WriteError($"[MainSignInService] sign-in failed: {signInResult.Message}");
                return signInResult;
            }

            try
            {
                // The returned validation result is not read; only a GateException stops the
                // sign-in here.
                await _mainSignInValidator.PostValidateAsync(signInResult.LoginResult, ApiGate).ConfigureAwait(false);
            }
            catch (GateException e)
            {
                LogHandler.WriteError($"[MainSignInService] validation failed: {e.ErrorContext.Message}");
                // Both gates are reset, as SignInProvider does for a cancelled sign-in. The
                // failure returned has no login and carries the gate's message.
                ApiGate.Reset();
                CliGate.Reset();
                return new SignInResult(null, e.ErrorContext.Message);
            }

            // The client wraps the two gates of this sign-in; its API gate session is the one
            // saved below.
            var ncClient = _ncClientFactory.CreateNcClient(ApiGate, CliGate);
            var userInfo = UserInfoFactory.Create(signInResult.LoginResult, null, IsStaySignedIn);
            // The session is stored only when the user chose to stay signed in; otherwise null is
            // passed with the user info.
            await _mainUserInfoService.AddOrUpdateAsync(userInfo, IsStaySignedIn ? ncClient.GetApiGateUserSession() : null).ConfigureAwait(false);
            // The MainUser gets the same stay-signed-in flag, so later renewed sessions are saved
            // only in that case.
            await UserContext.SetMainUserAsync(new MainUser(ncClient, userInfo, _mainUserInfoService, IsStaySignedIn), ApiGate).ConfigureAwait(false);
            // AuthnToken is null for the token and saved-user sign-ins, so this also clears a
            // token left by an earlier web sign-in.
            _webContentsProvider.SetAuthnToken(AuthnToken);
            LogHandler.Debug($"[MainSignInService] signed in: {userInfo.UserId}");
            return signInResult;
        }
    }
}
