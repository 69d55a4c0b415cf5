/*
 * A module menu item that adds a PurpleOn status and raises a change notice when it changes.
 */
using Formula.Agents.PurpleOn.Models;
using ReactiveUI;

namespace ZalvoMex.Models {
    public class PurpleOnMenuItem : PurpleModuleMenuItem {
        private PurpleOnStatus _purpleOnStatus;

        public PurpleOnStatus PurpleOnStatus { get => _purpleOnStatus; set => this.RaiseAndSetIfChanged(ref _purpleOnStatus, value); }
    }
}
