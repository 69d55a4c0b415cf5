using System.Threading.Tasks;
using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data;
using JetBrains.Annotations;
using Newtonsoft.Json;
using ZalvoMex.Services.SignIn;
using ZalvoMex.Models;

namespace ZalvoMex.Services
{
    public class RestartSignInInfoService : IRestartSignInInfoService
    {
        /// <summary>
        /// Storage key under which the sign-in session is kept across a restart.
        /// </summary>
        private const string Key = "PurpleSignInSession";

        private readonly ILogHandler _logHandler;

        private readonly UserInfoRepository _userInfoRepository;

        public RestartSignInInfoService(ILogHandler logHandler, UserInfoRepository userInfoRepository)
        {
            _logHandler = logHandler;
            _userInfoRepository = userInfoRepository;
        }

        /// <summary>
        /// Keeps the signed-in main user with its session's sync token (also when the user does not
        /// stay signed in), apart from the saved sessions, so that the program signs in again once
        /// after it restarts.
        /// </summary>
        public async Task<bool> SaveAsync()
        {
            var mainUser = UserContext.MainUser;
            var userSession = mainUser?.GetUserSession();
            if (userSession == null)
            {
                _logHandler.Debug("[RestartSignInInfoService] no signed-in user to keep");
                return false;
            }

            await _userInfoRepository.AddOrUpdateAsync(Key, new PurpleSignInSession(mainUser.Info, userSession.SyncToken)).ConfigureAwait(false);
            return true;
        }

        public Task DeleteAsync() => _userInfoRepository.DeleteAsync(Key);

        public Task<PurpleSignInSession> GetAsync() => _userInfoRepository.GetOneOrDefaultValueAsync<PurpleSignInSession>(Key, () => null);
    }
}
