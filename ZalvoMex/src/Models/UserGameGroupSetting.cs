using Formula.Data.Game;
using ReactiveUI;

namespace ZalvoMex.Models {
    /// <summary>
    /// Per group user setting holding the selected build.
    /// </summary>
    public class UserGameGroupSetting : SettingObject {
        private string _gameGroupId;
        private string _selectedGameBuildId;
        private GroupId _groupId;

        /// <summary>
        /// The build the user chose for the group; null until one is chosen.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string SelectedGameBuildId { get => _selectedGameBuildId; set => this.RaiseAndSetIfChanged(ref _selectedGameBuildId, value); }
    }
}
