/*
 * A badged menu item for the update center that raises a change notice when its task status
 * changes.
 */
using ReactiveUI;

namespace ZalvoMex.Models {
    public class UpdateCenterMenuItem : PurpleBadgedMenuItem {
        private UpdateTaskStatus _updateTaskStatus;

        public UpdateTaskStatus UpdateTaskStatus { get => _updateTaskStatus; set => this.RaiseAndSetIfChanged(ref _updateTaskStatus, value); }
    }
}
