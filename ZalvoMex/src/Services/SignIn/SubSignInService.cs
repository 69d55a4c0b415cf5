/*
 * Signs in a sub-account beside the main user, using the flow of SignInServiceBase and finishing
 * each raw result here. A successful result is first validated against the API gate; on a gate
 * error both gates are reset, and a failed result carrying the error message replaces it.
 * Otherwise a client over both gates is made, the new user record picks up the games of the saved
 * record, and it is stored with its session. The new SubUser then joins the user context and, when
 * a game is selected, that game's users.
 */
using System.Threading.Tasks;
using Formula.Services.Platform.Exceptions;
using Formula.Domain;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data.Login;
using Formula.Services.Platform.Services;
using Formula.Services.Platform.Sts.Data;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services.Game;
using Formula.Core.Extensions;
using ZalvoMex.Infrastructure;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Sign-in service for sub-accounts; keeps the SubUser that is signed in.
    /// </summary>
    public class SubSignInService : SignInServiceBase
    {
        private readonly IGameContext _gameContext;
        private readonly IGameUserProvider _gameUserProvider;
        private readonly INcClientFactory _ncClientFactory;
        private readonly SubSignInValidator _subSignInValidator;
        private readonly ISubUserInfoService _subUserInfoService;
        /// <summary>
        /// Replaced on each successful sign-in; null until the first one, and a failed sign-in
        /// leaves the previous sub-user in place.
        /// </summary>
        private SubUser _subUser;

        public SubSignInService(IGateFactory gateFactory, ISignInWebViewController signInWebViewController, ISignInWorkflowFactory signInWorkflowFactory,
                                ISignUpService signUpService, ISubUserInfoService subUserInfoService, IUserInfoFactory userInfoFactory, ILogHandler logHandler,
                                IGameContext gameContext, IGameUserProvider gameUserProvider, INcClientFactory ncClientFactory, SubSignInValidator subSignInValidator)
            : base(gateFactory, signInWebViewController, signInWorkflowFactory, signUpService, subUserInfoService, userInfoFactory, logHandler)
        {
            _gameContext = gameContext;
            _gameUserProvider = gameUserProvider;
            _ncClientFactory = ncClientFactory;
            _subSignInValidator = subSignInValidator;
            _subUserInfoService = subUserInfoService;
        }

        /// <summary>
        /// The sub-user signed in last.
        /// </summary>
        public SubUser SubUser => _subUser;

        /// <summary>
        /// A validated sign-in makes the sub-user beside the main user (its parent) and keeps it with
        /// its session and the games registered to it; the selected game lists it among its users.
        /// </summary>
        protected override async Task<SignInResult> ProcessSignInResultAsync(SignInResult signInResult)
        {
            if (!signInResult.IsSuccess)
            {
                LogHandler.WriteError($"[SubSignInService] sign-in failed: {signInResult.Message}");
                return signInResult;
            }

            try
            {
                await _subSignInValidator.PostValidateAsync(signInResult.LoginResult, ApiGate).ConfigureAwait(false);
            }
            catch (GateException e)
            {
                LogHandler.WriteError($"[SubSignInService] validation failed: {e.ErrorContext.Message}");
                // Resetting both gates drops the sessions just obtained, so a refused validation
                // leaves no signed-in gate behind.
                ApiGate.Reset();
                CliGate.Reset();
                return new SignInResult(null, e.ErrorContext.Message);
            }

            var ncClient = _ncClientFactory.CreateNcClient(ApiGate, CliGate);
            // The main user's id, if there is one, is passed as the parent, or null when no main
            // user is set. The third argument is always true here, while the main sign-in passes
            // the user's stay-signed-in choice.
            var userInfo = UserInfoFactory.Create(signInResult.LoginResult, UserContext.MainUser?.Info.UserId, true);
            // The saved record equal to the new one is looked up only so that its registered games
            // carry over into the fresh record.
            var savedUserInfo = await _subUserInfoService.GetOneAsync(x => x.Equals(userInfo)).ConfigureAwait(false);
            // With no saved record the loop runs over an empty array and adds nothing.
            foreach (var registeredGame in savedUserInfo?.RegisteredGameList ?? new RegisteredGameInfo[0])
                userInfo.RegisteredGameList.Add(registeredGame);
            // A sub-account's session is always stored, whatever the stay-signed-in flag of this
            // sign-in.
            await _subUserInfoService.AddOrUpdateAsync(userInfo, ncClient.GetApiGateUserSession()).ConfigureAwait(false);
            _subUser = new SubUser(ncClient, userInfo, this, _subUserInfoService);
            await UserContext.AddSubUserAsync(_subUser).ConfigureAwait(false);
            // Without a selected game, the sub-user is only added to the user context.
            if (_gameContext.SelectedGameInfo != null)
                await _gameUserProvider.AddOrUpdateAsync(_subUser, _gameContext.SelectedGameInfo.BuildId).ConfigureAwait(false);
            LogHandler.Debug($"[SubSignInService] signed in: {userInfo.UserId}");
            return signInResult;
        }
    }
}
