using System.Linq;
using Formula.Data.Game;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Picks a group's default game using the user's settings.
    /// </summary>
    public class DefaultGameInfoSelector : IDefaultGameInfoSelector
    {
        private readonly IUserSettingContext _userSettingContext;

        public DefaultGameInfoSelector(IUserSettingContext userSettingContext)
        {
            _userSettingContext = userSettingContext;
        }

        /// <summary>
        /// The build the user chose for the group, else its build in service, else its first.
        /// </summary>
        public GameInfo GetDefaultGameInfo(GameGroupInfo gameGroupInfo)
        {
            var selectedBuildId = _userSettingContext.GetCurrentUserGameGroupSetting(gameGroupInfo.GroupId)?.SelectedGameBuildId;
            return gameGroupInfo.GameInfos.FirstOrDefault(x => x.BuildId.Value == selectedBuildId) ?? gameGroupInfo.OpenInstanceInfo ?? gameGroupInfo.GameDataInfo;
        }
    }
}
