using Formula.Data.Resource;
using ZalvoMex.Infrastructure.SignIn;
using ZalvoMex.Models;
using ZalvoMex.Properties;
using System.Collections.Generic;

namespace ZalvoMex.Services
{
    /// <summary>
    /// Main user store whose user count is capped by _maxUserCount.
    /// </summary>
    public class MainUserInfoService : UserInfoService, IMainUserInfoService, IUserInfoService
    {
        private readonly int _maxUserCount;
        /// <summary>
        /// Holds all user records.
        /// </summary>
        private IList<UserInfo> _allUserInfo;
    }
}
