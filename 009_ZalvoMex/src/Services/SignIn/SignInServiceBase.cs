using System.Threading.Tasks;
using Formula.Data.Models;
using Formula.Domain;
using Formula.Services.Api.Exceptions;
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
        private readonly SignInWebViewController _signInWebViewController;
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
        /// Subclass hook that validates the raw result and turns it into the final one.
        /// </summary>
        protected abstract Task<SignInResult> ProcessSignInResultAsync(SignInResult signInResult);
    }
}
