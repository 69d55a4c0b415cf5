using Formula.Data.Modules;

namespace ZalvoMex.Models {
    /// <summary>
    /// Menu item tied to a module pod and its service status.
    /// </summary>
    public class PurpleModuleMenuItem : PurpleBadgedMenuItem {
        private ModulePods _modulePod;
        private ModuleServiceStatus _moduleServiceStatus;
    }
}
