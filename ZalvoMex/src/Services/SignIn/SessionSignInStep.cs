/*
 * Signs the main user in automatically from the accounts saved on this machine. The saved list
 * passes through each injected filter in turn, and the first user left signs in through
 * MainSignInService with its saved session.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Formula.View.Core;
using ZalvoMex.Services.PurpleOn;
using ZalvoMex.Infrastructure;
using ZalvoMex.Models;
using ZalvoMex.Services.Game;
using ZalvoMex.ViewModels.Bases;
using Formula.Core.Extensions;
using Formula.Domain;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Sign-in step using a saved session; every filter in the array is applied.
    /// </summary>
    public class SessionSignInStep : SignInStepBase
    {
        private readonly IMainUserInfoService _mainUserInfoService;
        /// <summary>
        /// Filters run in array order, each taking the previous one's output; an empty array leaves
        /// the saved list as it is.
        /// </summary>
        private readonly ISignInFilter[] _signInFilters;

        public SessionSignInStep(INavigateService navigateService, IPurpleOnService purpleOnService, MainSignInService mainSignInService, ILogHandler logHandler,
                                 IMainUserInfoService mainUserInfoService, params ISignInFilter[] signInFilters)
            : base(navigateService, purpleOnService, mainSignInService, logHandler)
        {
            _mainUserInfoService = mainUserInfoService;
            _signInFilters = signInFilters;
        }

        /// <summary>
        /// The user signed in last, of those the filters leave, signs in with the saved session.
        /// </summary>
        protected override async Task<SignInResult> SignInProcessAsync()
        {
            IEnumerable<UserInfo> userInfos = await _mainUserInfoService.GetAllAsync().ConfigureAwait(false);
            foreach (var signInFilter in _signInFilters)
                userInfos = signInFilter.Filter(userInfos);
            // When the filters leave no user, the step fails with a message and signs no one in.
            var userInfo = userInfos.FirstOrDefault();
            return userInfo == null ? new SignInResult(null, "no saved user") : await MainSignInService.SignInAsync(userInfo).ConfigureAwait(false);
        }
    }
}
