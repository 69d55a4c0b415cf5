/*
 * A menu item for a module: its module pod and a reactive service status that views can follow.
 */
using Formula.Data.Modules;
using ReactiveUI;

namespace ZalvoMex.Models {
    public class PurpleModuleMenuItem : PurpleBadgedMenuItem {
        private ModulePods _modulePod;
        private ModuleServiceStatus _moduleServiceStatus;

        public ModuleServiceStatus ModuleServiceStatus { get => _moduleServiceStatus; set => this.RaiseAndSetIfChanged(ref _moduleServiceStatus, value); }
    }
}
