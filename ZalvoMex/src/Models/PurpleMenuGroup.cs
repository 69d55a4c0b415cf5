/*
 * A menu group. It holds the badged menus given once by the constructor, a badge dot, and a
 * subscription for badge events.
 */
using System;
using DynamicData.Binding;
using ReactiveUI;

namespace ZalvoMex.Models {
    public sealed class PurpleMenuGroup : ReactiveObject {
        private BadgeDotContent _badgeContent;
        private IObservableCollection<PurpleBadgedMenuItem> _menus;
        private IDisposable _badgeEventDisposable;

        public PurpleMenuGroup(IObservableCollection<PurpleBadgedMenuItem> menus) {
            _menus = menus;
        }

        public IObservableCollection<PurpleBadgedMenuItem> Menus => _menus;
    }
}
