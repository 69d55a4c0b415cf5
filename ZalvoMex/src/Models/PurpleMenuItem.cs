/*
 * The base reactive menu item. Each exposed setter raises a change notice only when the value
 * differs, so views refresh only on real changes. It fills both the draggable and selectable roles
 * with its own flags, creates its badge dot on first use, and treats two items as the same when
 * their ids match.
 */
using System;
using Formula.Data.Menu;
using ReactiveUI;

namespace ZalvoMex.Models {
    public partial class PurpleMenuItem : ReactiveObject, IEquatable<PurpleMenuItem>, IDraggableItem, ISelectableItem {
        private string _displayUri;
        private object _icon;
        /// <summary>
        /// The id alone decides equality. Two items with null ids count as the same item, and no
        /// other field is compared.
        /// </summary>
        private string _id;
        private bool _isDragging;
        private bool _isEnable;
        private bool _isSelectable;
        private bool _isSelectionEnable;
        private string _labelId;
        private string _uri;
        private int _count;
        private bool _isAutoClose;
        /// <summary>
        /// Left null until BadgeContent is first read, which creates one and keeps it.
        /// </summary>
        private BadgeDotContent _badgeContent;
        private MenuGroup _menuGroup;
        private MenuSubGroup _subGroup;
        private MenuViewType _menuViewType;
        private LinkType _linkType;
        private Type _type;

        /// <summary>
        /// These three properties meet IDraggableItem and ISelectableItem.
        /// </summary>
        public bool IsDragging { get => _isDragging; set => this.RaiseAndSetIfChanged(ref _isDragging, value); }
        public bool IsSelectable { get => _isSelectable; set => this.RaiseAndSetIfChanged(ref _isSelectable, value); }
        public bool IsSelectionEnable { get => _isSelectionEnable; set => this.RaiseAndSetIfChanged(ref _isSelectionEnable, value); }
        public int Count { get => _count; set => this.RaiseAndSetIfChanged(ref _count, value); }
        public string Id { get => _id; set => this.RaiseAndSetIfChanged(ref _id, value); }
        public string LabelId { get => _labelId; set => this.RaiseAndSetIfChanged(ref _labelId, value); }
        public string Uri { get => _uri; set => this.RaiseAndSetIfChanged(ref _uri, value); }
        public string DisplayUri { get => _displayUri; set => this.RaiseAndSetIfChanged(ref _displayUri, value); }
        public bool IsEnable { get => _isEnable; set => this.RaiseAndSetIfChanged(ref _isEnable, value); }
        public MenuGroup MenuGroup { get => _menuGroup; set => this.RaiseAndSetIfChanged(ref _menuGroup, value); }
        public MenuSubGroup SubGroup { get => _subGroup; set => this.RaiseAndSetIfChanged(ref _subGroup, value); }
        public Type Type { get => _type; set => this.RaiseAndSetIfChanged(ref _type, value); }

        /// <summary>
        /// The item's badge dot.
        /// </summary>
        public BadgeDotContent BadgeContent => _badgeContent ?? (_badgeContent = new BadgeDotContent());

        /// <summary>
        /// Menu items are the same item when their ids match.
        /// </summary>
        public bool Equals(PurpleMenuItem other) => other != null && _id == other._id;
    }
}
