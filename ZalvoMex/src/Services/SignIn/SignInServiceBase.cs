using System.Threading.Tasks;
using Formula.Data.Models;
using Formula.Domain;
using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using ZalvoMex.Extensions;
using ZalvoMex.Infrastructure;
using ZalvoMex.Models;
using ZalvoMex.Properties;
using Formula.Services.Platform.Data.Login;
using Formula.Services.Platform.Services;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Shared sign-in flow for main and sub accounts; subclasses finish the result in
    /// ProcessSignInResultAsync.
    /// </summary>
    public abstract class SignInServiceBase : ISignInService
    {
        /// <summary>
        /// Provider code used for the platform's own account type.
        /// </summary>
        protected const string NpAccountProviderCode = "np:account";
        private readonly IGateFactory _gateFactory;
        private readonly ISignInWebViewController _signInWebViewController;
        private readonly ISignInWorkflowFactory _signInWorkflowFactory;
        private readonly ISignUpService _signUpService;
        private readonly IUserInfoService _userInfoService;
        /// <summary>
        /// These gate, provider and option fields hold state for the sign-in in progress.
        /// </summary>
        private ServiceRegion _npRegion;
        private readonly IUserInfoFactory _userInfoFactory;
        private ApiGate _apiGate;
        private CliGate _cliGate;
        private ISignInProvider _signInProvider;
        private AccountType _accountType;
        private bool _isStaySignedIn;
        private SignInType _signInType;
        private readonly ILogHandler _logHandler;
        private string _signInSession;
        /// <summary>
        /// The web session's authn token that the sign-in page gave with the session; none for the other sign-ins.
        /// </summary>
        private string _authnToken;

        protected SignInServiceBase(IGateFactory gateFactory, ISignInWebViewController signInWebViewController, ISignInWorkflowFactory signInWorkflowFactory,
                                    ISignUpService signUpService, IUserInfoService userInfoService, IUserInfoFactory userInfoFactory, ILogHandler logHandler)
        {
            _gateFactory = gateFactory;
            _signInWebViewController = signInWebViewController;
            _signInWorkflowFactory = signInWorkflowFactory;
            _signUpService = signUpService;
            _userInfoService = userInfoService;
            _userInfoFactory = userInfoFactory;
            _logHandler = logHandler;
        }

        /// <summary>
        /// The gates of the sign-in in progress.
        /// </summary>
        protected ApiGate ApiGate => _apiGate;

        protected CliGate CliGate => _cliGate;

        protected IUserInfoFactory UserInfoFactory => _userInfoFactory;

        protected bool IsStaySignedIn => _isStaySignedIn;

        protected string AuthnToken => _authnToken;

        protected ILogHandler LogHandler => _logHandler;

        /// <summary>
        /// A token from the command line signs in to the CLI gate as the platform's own account,
        /// the API gate with a token of the CLI gate.
        /// </summary>
        public async Task<SignInResult> SignInAsync(TokenSignInInfo tokenSignInInfo)
        {
            Begin(tokenSignInInfo.AccountType, false, tokenSignInInfo.SignInType);
            return await ProcessSignInResultAsync(await SignInWithCliGateTokenAsync(tokenSignInInfo.AccessToken).ConfigureAwait(false)).ConfigureAwait(false);
        }

        /// <summary>
        /// A saved user signs in through the workflow for saved users.
        /// </summary>
        public Task<SignInResult> SignInAsync(UserInfo userInfo) => SignInAsync(userInfo, userInfo);

        /// <summary>
        /// The user kept across a restart signs in with the session kept for it.
        /// </summary>
        public Task<SignInResult> SignInAsync(PurpleSignInSession signInSession) => SignInAsync(signInSession, signInSession.UserInfo);

        /// <summary>
        /// The web sign-in page gives the login session, which signs in as with a token.
        /// </summary>
        public async Task<SignInResult> SignInAsync(AccountType accountType, bool isStaySignedIn)
        {
            Begin(accountType, isStaySignedIn, _signInType);
            var webResult = await _signInWebViewController.ShowAsync(accountType).ConfigureAwait(false);
            if (!webResult.IsSuccess)
            {
                _logHandler.WriteError($"[SignInService] web sign-in: {webResult.ErrorCode} {webResult.ErrorMessage}");
                return new SignInResult(null, webResult.ErrorMessage);
            }

            _signInSession = webResult.Session;
            _authnToken = webResult.AuthnToken;
            return await ProcessSignInResultAsync(await SignInWithCliGateTokenAsync(_signInSession).ConfigureAwait(false)).ConfigureAwait(false);
        }

        public void CloseLogInWebView()
        {
            _signInProvider?.CancelSignIn();
            _signInWebViewController.Cancel();
        }

        /// <summary>
        /// Subclass hook that validates the raw result and turns it into the final one.
        /// </summary>
        protected abstract Task<SignInResult> ProcessSignInResultAsync(SignInResult signInResult);

        /// <summary>
        /// Each sign-in has gates of its own, made on the hosts of the settings.
        /// </summary>
        private void Begin(AccountType accountType, bool isStaySignedIn, SignInType signInType)
        {
            _accountType = accountType;
            _isStaySignedIn = isStaySignedIn;
            _signInType = signInType;
            _authnToken = null;
            _apiGate = _gateFactory.CreateApiGate();
            _cliGate = _gateFactory.CreateCliGate();
            _signInProvider = new SignInProvider(_apiGate, _cliGate, _logHandler);
        }

        /// <summary>
        /// The user stays signed in as the user chose: only then is its session among the saved ones.
        /// </summary>
        private async Task<SignInResult> SignInAsync<T>(T signInInfo, UserInfo userInfo) where T : ISignInInfo
        {
            Begin(_accountType, await _userInfoService.GetSessionSecretAsync(userInfo).ConfigureAwait(false) != null, _signInType);
            var result = await _signInWorkflowFactory.Create(signInInfo, _signInProvider, _userInfoService).SignInAsync(signInInfo).ConfigureAwait(false);
            return await ProcessSignInResultAsync(result).ConfigureAwait(false);
        }

        private async Task<SignInResult> SignInWithCliGateTokenAsync(string token)
        {
            var result = await _signInProvider.SignInToCliGateAsync(token, NpAccountProviderCode).ConfigureAwait(false);
            if (!result.IsSuccess)
                return result;
            return await _signInProvider.SignInToApiGateAsync(await _signInProvider.GetTokenFromCliGateAsync().ConfigureAwait(false), _isStaySignedIn).ConfigureAwait(false);
        }
    }
}
