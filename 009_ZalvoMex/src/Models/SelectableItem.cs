using ReactiveUI;

namespace ZalvoMex.Models {
    /// <summary>
    /// Value wrapper with a selected flag for lists.
    /// </summary>
    public class SelectableItem<T> : ReactiveObject {
        private bool _isSelected;
        private T _value;
    }
}
