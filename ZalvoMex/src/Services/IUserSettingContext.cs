using Formula.Data.Game;
using ZalvoMex.Models;

namespace ZalvoMex.Services
{
    /// <summary>
    /// Per-user settings initialized from a user id, exposing the current setting, per-group game
    /// settings and the selected game build.
    /// </summary>
    public interface IUserSettingContext
    {
        void Clear();

        void InitializeUserSetting(string userId);

        UserSetting GetCurrentUserSetting();

        void SetSelectedGameBuild(GameInfo gameInfo);

        UserGameGroupSetting GetCurrentUserGameGroupSetting(GroupId groupId);
    }
}
