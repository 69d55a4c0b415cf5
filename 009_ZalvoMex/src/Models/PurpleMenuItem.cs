using System;
using Formula.Data.Menu;
using ReactiveUI;

namespace ZalvoMex.Models {
    public partial class PurpleMenuItem : ReactiveObject, IEquatable<PurpleMenuItem>, IDraggableItem, ISelectableItem {
        /// <summary>
        /// Base menu item; it can be dragged and selected and compares for equality with others.
        /// </summary>
        private string _displayUri;
        private object _icon;
        private string _id;
        private bool _isDragging;
        private bool _isEnable;
        private bool _isSelectable;
        private bool _isSelectionEnable;
        private string _labelId;
        private string _uri;
        /// <summary>
        /// Count shown on the item's badge.
        /// </summary>
        private int _count;
        /// <summary>
        /// Closes the menu after the item is used.
        /// </summary>
        private bool _isAutoClose;
        private BadgeDotContent _badgeContent;
        private MenuGroup _menuGroup;
        private MenuSubGroup _subGroup;
        private MenuViewType _menuViewType;
        private LinkType _linkType;
        /// <summary>
        /// Type the menu item leads to.
        /// </summary>
        private Type _type;

        public bool IsDragging { get => _isDragging; set => this.RaiseAndSetIfChanged(ref _isDragging, value); }
        public bool IsSelectable { get => _isSelectable; set => this.RaiseAndSetIfChanged(ref _isSelectable, value); }
        public bool IsSelectionEnable { get => _isSelectionEnable; set => this.RaiseAndSetIfChanged(ref _isSelectionEnable, value); }
        public int Count { get => _count; set => this.RaiseAndSetIfChanged(ref _count, value); }

        /// <summary>
        /// Menu items are the same item when their ids match.
        /// </summary>
        public bool Equals(PurpleMenuItem other) => other != null && _id == other._id;
    }
}
