/*
 * Represents a signed-in sub-account. The shared user operations come from PurpleUserBase, the
 * abstract ones go straight to the client, and each renewal of the session is saved with the
 * user's record through the sub-user info service. Two SubUsers count as equal when their user
 * infos are equal.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Formula.Services.Platform.Data.Login;
using System;
using Formula.Services.Platform.Sts;
using Formula.Services.Platform.Sts.Data;
using ZalvoMex.Infrastructure;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services.WebService;
using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Sub-account user; equality is per SubUser.
    /// </summary>
    public class SubUser : PurpleUserBase, IEquatable<SubUser>
    {
        private SubSignInService _subSignInService;
        private ISubUserInfoService _subUserInfoService;

        public SubUser(INcClient ncClient, UserInfo userInfo, SubSignInService subSignInService, ISubUserInfoService subUserInfoService) : base(ncClient, userInfo)
        {
            _subSignInService = subSignInService;
            _subUserInfoService = subUserInfoService;
        }

        public override Task<IEnumerable<LastPresenceService>> GetLastPresenceServicesAsync() => NcClient.GetLastPresenceServicesAsync();

        public override Task<string> GetPushTokenAsync(string appId) => NcClient.GetPushTokenAsync(appId);

        public override Task RefreshUpdateKeyAsync() => NcClient.RefreshUpdateKeyAsync();

        /// <summary>
        /// A sub-user's renewed session is kept with its record, for the next multi-play.
        /// </summary>
        protected override async void OnUserSessionUpdated(object sender, LoginResult e) =>
            await _subUserInfoService.AddOrUpdateAsync(Info, NcClient.GetApiGateUserSession());

        /// <summary>
        /// Equality is delegated to UserInfo.Equals rather than to reference identity; null is
        /// never equal.
        /// </summary>
        public bool Equals(SubUser other) => other != null && Info.Equals(other.Info);

        public override bool Equals(object obj) => Equals(obj as SubUser);

        /// <summary>
        /// The hash uses only the user id, with 0 for a null id.
        /// </summary>
        public override int GetHashCode() => Info.UserId?.GetHashCode() ?? 0;
    }
}
