using Formula.Core.Extensions;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Data.Login;
using Formula.Services.Platform.Services;
using Formula.Services.Platform.Sts;
using Formula.Services.Platform.Sts.Data;
using ZalvoMex.Models;
using ZalvoMex.Services.WebService;
using System;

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
    }
}
