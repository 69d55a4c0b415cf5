using System.Collections.Generic;
using Formula.Services.Platform.Data.Login;
using ZalvoMex.Models;
using System.Threading.Tasks;
using Formula.Services.Platform.Data;
using ZalvoMex.Services.WebService;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Shared base for main and sub users; subclasses supply presence, push token and update key
    /// logic.
    /// </summary>
    public abstract class PurpleUserBase : IPurpleUser
    {
        public abstract Task<IEnumerable<LastPresenceService>> GetLastPresenceServicesAsync();

        public abstract Task<string> GetPushTokenAsync(string appId);

        public abstract Task RefreshUpdateKeyAsync();

        /// <summary>
        /// Called when the user session is refreshed, with the new login result.
        /// </summary>
        protected abstract void OnUserSessionUpdated(object sender, LoginResult e);

        /// <summary>
        /// Null means the role has not been checked yet.
        /// </summary>
        private bool? _hasDgtRole;
        private INcClient _ncClient;
        private UserInfo _userInfo;
    }
}
