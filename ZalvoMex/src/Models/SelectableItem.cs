/*
 * Wraps a fixed value with a selection flag that raises a change notice, for lists whose items can
 * be checked.
 */
using ReactiveUI;

namespace ZalvoMex.Models {
    public class SelectableItem<T> : ReactiveObject {
        private bool _isSelected;
        private T _value;

        public SelectableItem(T value, bool isSelected) {
            _value = value;
            _isSelected = isSelected;
        }

        public T Value => _value;

        public bool IsSelected { get => _isSelected; set => this.RaiseAndSetIfChanged(ref _isSelected, value); }
    }
}
