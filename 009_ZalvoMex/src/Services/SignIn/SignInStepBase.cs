using System.Threading.Tasks;
using System.Windows;
using Formula.View.Core;
using ZalvoMex.Handlers;
using ZalvoMex.Messages;
using ZalvoMex.Models;
using ZalvoMex.Services.Agents;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.PurpleOn;
using ZalvoMex.Services.SelfUpdate;
using ZalvoMex.Utils;
using ZalvoMex.ViewModels;
using ZalvoMex.ViewModels.Bases;
using ZalvoMex.Views.Messages;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Base for sign-in steps; subclasses put the actual login in SignInProcessAsync.
    /// </summary>
    public abstract class SignInStepBase : ISignInStep
    {
        private readonly INavigateService _navigateService;
        private readonly IPurpleOnService _purpleOnService;
        private readonly MainSignInService _mainSignInService;
        private readonly ILogHandler _logHandler;

        /// <summary>
        /// Performs the login for this step.
        /// </summary>
        protected abstract Task<SignInResult>SignInProcessAsync();
    }
}
