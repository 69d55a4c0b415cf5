/*
 * Immutable record of where navigation came from, built once from the last menu item and optional
 * flags that default to Unknown, false, false and null. The constructor also keeps the same menu
 * item reference typed as a home item.
 */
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

        public NavigationBarMenu(PurpleBadgedMenuItem lastMenuItem, EntityButtonType entityButtonType = EntityButtonType.Unknown, bool shouldUpdateBeforePlaying = false,
                                 bool needGoWebAppStoreAfterUpdateFinished = false, string purchasedGameCode = null) {
            _lastMenuItem = lastMenuItem;
            // The as cast gives null for any menu item that is not a PurpleHomeMenuItem, so
            // _lastHomeItem is null unless the last item was a home item.
            _lastHomeItem = lastMenuItem as PurpleHomeMenuItem;
            _entityButtonType = entityButtonType;
            _shouldUpdateBeforePlaying = shouldUpdateBeforePlaying;
            _needGoWebAppStoreAfterUpdateFinished = needGoWebAppStoreAfterUpdateFinished;
            _purchasedGameCode = purchasedGameCode;
        }

        public EntityButtonType EntityButtonType => _entityButtonType;
        public PurpleBadgedMenuItem LastMenuItem => _lastMenuItem;
    }
}
