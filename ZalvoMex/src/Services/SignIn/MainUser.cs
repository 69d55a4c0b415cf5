using Formula.Services.Platform.Sts;
using Formula.Core.Extensions;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Data.Login;
using Formula.Services.Platform.Services;
using Formula.Services.Platform.Sts.Data;
using ZalvoMex.Models;
using ZalvoMex.Services.WebService;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Main account user; holds kick state, the stay-signed-in flag and session and push events.
    /// </summary>
    public class MainUser : PurpleUserBase
    {
        private readonly IMainUserInfoService _mainUserInfoService;
        private readonly INcClient _ncClient;
        /// <summary>
        /// Null until the maintenance role has been looked up, so the lookup can be cached.
        /// </summary>
        private bool? _hasMaintenanceRole;
        private readonly bool _isStaySignedIn;
        private UserKick _userKick;
        private bool _isKicked;
        private EventHandler<KickReason> _kicked;
        private EventHandler _sessionExpired;
        private EventHandler<MapPushMessageEventArgs> _mapPushMessageReceived;
        private EventHandler<NotifyPlayEndedEventArgs> _playEnded;

        public MainUser(INcClient ncClient, UserInfo userInfo, IMainUserInfoService mainUserInfoService, bool isStaySignedIn)
            : base(ncClient, userInfo)
        {
            _ncClient = ncClient;
            _mainUserInfoService = mainUserInfoService;
            _isStaySignedIn = isStaySignedIn;
            _ncClient.SignInKicked += OnSignInKicked;
            _ncClient.NeedResignIn += OnNeedResignIn;
        }

        /// <summary>
        /// Raised with the reason when the platform ends the user's session.
        /// </summary>
        public event EventHandler<KickReason> Kicked
        {
            add => _kicked += value;
            remove => _kicked -= value;
        }

        /// <summary>
        /// Raised when the session expired and the user must sign in again.
        /// </summary>
        public event EventHandler SessionExpired
        {
            add => _sessionExpired += value;
            remove => _sessionExpired -= value;
        }

        public bool IsKicked => _isKicked;

        /// <summary>
        /// The API gate's session of the user, for a sign-in after a restart.
        /// </summary>
        public UserSession GetUserSession() => _ncClient.GetApiGateUserSession();

        public UserKick UserKick => _userKick;

        /// <summary>
        /// A signed-out user is not signed in with the saved session at the next start, also when the
        /// platform's logout then fails.
        /// </summary>
        public override async Task SignOutAsync()
        {
            await _mainUserInfoService.DeleteSessionSecretAsync(Info);
            await base.SignOutAsync();
        }

        public override Task<IEnumerable<LastPresenceService>> GetLastPresenceServicesAsync() => _ncClient.GetLastPresenceServicesAsync();

        public override Task<string> GetPushTokenAsync(string appId) => _ncClient.GetPushTokenAsync(appId);

        public override Task RefreshUpdateKeyAsync() => _ncClient.RefreshUpdateKeyAsync();

        /// <summary>
        /// A user who stays signed in has the renewed session saved, so the next start signs in
        /// with it.
        /// </summary>
        protected override async void OnUserSessionUpdated(object sender, LoginResult e)
        {
            if (_isStaySignedIn)
            {
                await _mainUserInfoService.AddOrUpdateAsync(Info, _ncClient.GetApiGateUserSession());
            }
        }

        private void OnSignInKicked(object sender, KickReason e)
        {
            _isKicked = true;
            _userKick = new UserKick(e);
            _kicked?.Invoke(this, e);
        }

        private void OnNeedResignIn(object sender, EventArgs e) => _sessionExpired?.Invoke(this, e);
    }
}
