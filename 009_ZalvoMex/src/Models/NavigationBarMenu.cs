using Formula.Data.Game;
using Formula.Infrastructure.LogD.Enums;

namespace ZalvoMex.Models {
    /// <summary>
    /// Menu state to restore after navigating, with update and store follow up flags.
    /// </summary>
    public class NavigationBarMenu {
        private readonly EntityButtonType _entityButtonType;
        private readonly PurpleBadgedMenuItem _lastMenuItem;
        private readonly PurpleHomeMenuItem _lastHomeItem;
        private readonly bool _shouldUpdateBeforePlaying;
        /// <summary>
        /// Asks to open the web store once the update finishes.
        /// </summary>
        private readonly bool _needGoWebAppStoreAfterUpdateFinished;
        private readonly string _purchasedGameCode;
    }
}
