using Formula.Data.Game;

namespace ZalvoMex.Models {
    /// <summary>
    /// Per group user setting holding the selected build.
    /// </summary>
    public class UserGameGroupSetting : SettingObject {
        private string _gameGroupId;
        private string _selectedGameBuildId;
        private GroupId _groupId;
    }
}
