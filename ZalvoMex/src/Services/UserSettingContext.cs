/*
 * Holds the signed-in user's settings and per-group game settings. InitializeUserSetting loads the
 * user's setting under a key that carries the user id and empties the group cache; a group's
 * setting is loaded on its first request and then cached; Clear forgets the user. All access goes
 * through one lock, so the user id and its settings are read and changed together.
 */
using System.Reactive.Linq;
using Formula.Data.Game;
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

        public UserSettingContext(AppSettingService appSettingService, IManager<UserGameGroupSetting> userGameGroupSettingManager)
        {
            _appSettingService = appSettingService;
            _lock = new object();
            _userGameGroupSettingManager = userGameGroupSettingManager;
        }

        public void Clear()
        {
            lock (_lock)
            {
                _currentUserId = null;
                _currentUserSetting = null;
                // The cached group settings belong to the old user, so they are dropped with it.
                _userGameGroupSettingManager.RemoveAll();
            }
        }

        /// <summary>
        /// Each user's settings are kept under the user's id.
        /// </summary>
        public void InitializeUserSetting(string userId)
        {
            lock (_lock)
            {
                _currentUserId = userId;
                _currentUserSetting = _appSettingService.GetSetting<UserSetting>($"{nameof(UserSetting)}_{userId}");
                _userGameGroupSettingManager.RemoveAll();
            }
        }

        public UserSetting GetCurrentUserSetting()
        {
            lock (_lock)
            {
                return _currentUserSetting;
            }
        }

        /// <summary>
        /// The build the user chose for its group is kept with the user's settings.
        /// </summary>
        public void SetSelectedGameBuild(GameInfo gameInfo)
        {
            lock (_lock)
            {
                var setting = GetCurrentUserGameGroupSetting(gameInfo.GroupId);
                // Null when no user is set, so a selection made after Clear is not saved.
                if (setting == null)
                    return;
                setting.SelectedGameBuildId = gameInfo.BuildId.Value;
                // For user u1 and group g1 the key is UserGameGroupSetting_u1_g1, the same key
                // GetCurrentUserGameGroupSetting loads from.
                _appSettingService.SaveSetting(setting, $"{nameof(UserGameGroupSetting)}_{_currentUserId}_{gameInfo.GroupId.Value}");
            }
        }

        public UserGameGroupSetting GetCurrentUserGameGroupSetting(GroupId groupId)
        {
            lock (_lock)
            {
                // The lock is re-entered when called from SetSelectedGameBuild, which C# lock
                // allows on the same thread; the id is copied to a local before the factory
                // closure captures it.
                var userId = _currentUserId;
                return userId == null
                    ? null
                    : _userGameGroupSettingManager.GetOrAdd(groupId.Value, () => _appSettingService.GetSetting<UserGameGroupSetting>($"{nameof(UserGameGroupSetting)}_{userId}_{groupId.Value}"));
            }
        }
    }
}
