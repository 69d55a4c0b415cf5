using System.Threading.Tasks;
using Formula.Data.Models;
using ZalvoMex.Infrastructure;
using ZalvoMex.Services;
using ZalvoMex.Services.SignIn;
using ZalvoMex.ViewModels.Bases;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// The splash shell: the launcher's first screen, while the saved session signs in.
    /// </summary>
    public class SplashShellViewModel : PurpleShellViewModelBase
    {
        private readonly SignInRouter _signInRouter;
        private readonly IExecutingOptions _executingOptions;

        public SplashShellViewModel(SignInRouter signInRouter, IExecutingOptions executingOptions, ISplashRouter splashRouter)
        {
            _signInRouter = signInRouter;
            _executingOptions = executingOptions;
            Region = splashRouter.CurrentCountry;
        }

        /// <summary>
        /// The service region whose splash this is, as SplashRouter keeps it.
        /// </summary>
        public ServiceRegionType Region { get; }

        /// <summary>
        /// Signs in without asking: what a restart kept (when the start says so), the saved
        /// session, then the token of the command line.
        /// </summary>
        public async Task<bool> SignInAsync()
        {
            var result = _executingOptions.RestartSignIn
                ? await _signInRouter.SignInAsync(AutoSignInStepType.Restart, AutoSignInStepType.Session, AutoSignInStepType.Token)
                : await _signInRouter.SignInAsync(AutoSignInStepType.Session, AutoSignInStepType.Token);
            return result.IsSuccess;
        }
    }
}
