using System.Reactive.Linq;
using JetBrains.Annotations;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Services.SignIn;

namespace ZalvoMex.Services
{
    /// <summary>
    /// 사용자 설정을 관리하는 클래스입니다.
    /// </summary>
    public class UserSettingContext : IUserSettingContext
    {
        private readonly AppSettingService _appSettingService;

        /// <summary>
        /// Guards the current setting and user id, which change together.
        /// </summary>
        private readonly object _lock;

        private readonly IManager<UserGameGroupSetting> _userGameGroupSettingManager;

        private UserSetting _currentUserSetting;

        private string _currentUserId;
    }
}
