using System.Windows.Media.Imaging;
using Formula.Data.Game;
using ReactiveUI;

namespace ZalvoMex.Models {
    /// <summary>
    /// Home menu item for one game group with logo images.
    /// </summary>
    public class PurpleHomeMenuItem : PurpleBadgedMenuItem {
        /// <summary>
        /// Static, so one default logo image is shared by all home items.
        /// </summary>
        private static BitmapImage _defaultGameLogoImage;
        private GameGroupType _gameGroupType;
        private GroupId _groupId;
        
        private string _gameLogo;
        private string _gameCode;
        
        private BitmapImage _gameLogoImage;
        
        private string _gameOrderLogo;
        private BitmapImage _gameOrderLogoImage;

        public GroupId GroupId { get => _groupId; set => this.RaiseAndSetIfChanged(ref _groupId, value); }

        public string GameCode { get => _gameCode; set => this.RaiseAndSetIfChanged(ref _gameCode, value); }

        public GameGroupType GameGroupType { get => _gameGroupType; set => this.RaiseAndSetIfChanged(ref _gameGroupType, value); }

        /// <summary>
        /// The game's package is known by its game code, the game's id.
        /// </summary>
        public string GamePackageId => _gameCode;

        /// <summary>
        /// A copy of the item, so that changes to it leave this one as it is.
        /// </summary>
        public object Clone() => new PurpleHomeMenuItem
        {
            Id = Id, LabelId = LabelId, Uri = Uri, IsEnable = IsEnable, MenuGroup = MenuGroup, Type = Type,
            GroupId = _groupId, GameCode = _gameCode, GameGroupType = _gameGroupType
        };
    }
}
