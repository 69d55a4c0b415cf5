/*
 * A signed-in user's account data: tokens, account type, region, age, profile state, and the games
 * registered to the user. The parameterless constructor creates the registered-game list, and the
 * other constructor chains to it, so the list is never null. Two users are the same when their
 * user ids match.
 */
using Formula.Core.Extensions;
using Formula.Core.Helpers;
using System;
using System.Collections.Generic;
using Formula.Domain;
using Formula.Services.Platform.Data;

namespace ZalvoMex.Models {
    public partial class UserInfo : IEquatable<UserInfo>, ISignInInfo {
        /// <summary>
        /// Made once and exposed as is, so games added through RegisteredGameList change this user.
        /// </summary>
        private readonly IList<RegisteredGameInfo> _registeredGameList;
        private AccountType _accountType;
        private CompanyCode _companyCode;
        private AccountType _innerAccountType;
        private readonly string _npAccessToken;
        private string _npRefreshToken;
        private string _centralMemberNo;
        private string _email;
        private string _userId;
        private NPCenterType _centerType;
        private bool _isPasswordRegistered;
        private DateTime _syncTokenExpiredTime;
        private DateTime _lastSignInTime;
        private AccountMarketType _accountMarketType;
        private string _country;
        private int _age;
        private int _yearsFromReject;
        private UserProfileState _profileState;
        private string _gameCode;
        private string _nickname;
        private int _minimumAge;

        public UserInfo() {
            _registeredGameList = new List<RegisteredGameInfo>();
        }

        /// <summary>
        /// A user as the platform's sign-in names it, with no registered games yet.
        /// </summary>
        public UserInfo(string userId, string nickname, string country, int age) : this() {
            // Only these four values are set. Tokens and the other account fields stay at their
            // defaults.
            _userId = userId;
            _nickname = nickname;
            _country = country;
            _age = age;
        }

        /// <summary>
        /// The same user when the user ids match.
        /// </summary>
        public bool Equals(UserInfo other) => other != null && _userId == other._userId;

        public IList<RegisteredGameInfo> RegisteredGameList => _registeredGameList;

        /// <summary>
        /// Equals compares only this id, so two users whose ids are both null count as equal.
        /// </summary>
        public string UserId => _userId;

        public string Country => _country;

        public int Age => _age;
    }
}
