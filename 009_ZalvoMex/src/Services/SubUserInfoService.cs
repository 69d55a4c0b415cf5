using ZalvoMex.Models;
using ZalvoMex.Services.SignIn;
using System.Collections.Generic;
using Formula.Core.Collections.Extensions;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data;

namespace ZalvoMex.Services
{
    /// <summary>
	/// 사용자 정보 서비스
	/// </summary>
    public class SubUserInfoService : UserInfoService, ISubUserInfoService
    {
        private readonly ILogHandler _logHandler;

        /// <summary>
        /// Accounts kept for multi-account sign-in.
        /// </summary>
        private IList<UserInfo> _multiAccounts;
    }
}
